/*
 * Holds the record screen's current mode and tab, and translates between the client's
 * IntegrationRecordSubScene.Type and the server's LoadType. Mode records come from the
 * IntegrationRecordManager singleton. A mode is first checked with IsValidMode and only then
 * fetched, so callers get null rather than a record for a rejected mode. The int overloads cast
 * and forward to the enum overloads, so both paths share one mapping.
 */
using System;
using UnityEngine;
using Integration.Record;

namespace Integration.Record
{
    public class SetInfo
    {
        /// <summary>
        /// Read from the singleton on each access rather than cached, so it always reflects the
        /// instance Singleton currently holds.
        /// </summary>
        public IntegrationRecordManager integRecordMgr { get { return Singleton< IntegrationRecordManager >.Inst; } }

        // 세팅된 모드 정보( 시즌(시뮬), 액션매칭, 시뮬매칭 )
        public IntegrationRecordSubScene.Type modeType { get; private set; }
        // 어떤 Tab Information
        public TabType tabType { get; private set; }

        /// <summary>
        /// Tears down the shared manager, not just this object, and is skipped when the singleton
        /// yields null.
        /// </summary>
        public void Destory()
        {
            if( integRecordMgr != null) integRecordMgr.Destroy();
        }
        // 모드
        public void SetModeType( int mode )
        {
            SetModeType( (IntegrationRecordSubScene.Type)mode );
        }
        // 모드
        public void SetModeType( IntegrationRecordSubScene.Type mode )
        {
            modeType = mode;
        }
        // Tab
        public void SetTabType( TabType tab )
        {
            tabType = tab;
        }

        public bool IsValidByMode( IntegrationRecordSubScene.Type mode )
        {
            return integRecordMgr.IsValidMode( (int)mode );
        }

        public ModeRecordInfo GetModeRecordInfo()
        {
            // Uses the stored modeType, so SetModeType must run first; a mode the manager rejects
            // yields null.
            if( true == IsValidByMode( modeType ) ) {
                return integRecordMgr.Get( (int)modeType );
            }
            return null;
        }

        public LoadType GetServerModeType( int mode )
        {
            return GetServerModeType( ( IntegrationRecordSubScene.Type )mode );
        }
        
        public LoadType GetServerModeType( IntegrationRecordSubScene.Type mode )
        {
            return ConvertByServerModeType( mode );
        }

        public IntegrationRecordSubScene.Type GetClientModeType( int serverType )
        {
            return GetClientModeType( (LoadType)serverType );
        }

        /// <summary>
        /// Reverse of ConvertByServerModeType; server values outside the three known ones give
        /// Type.None. A round trip of HomerunRace therefore comes back as Season.
        /// </summary>
        public IntegrationRecordSubScene.Type GetClientModeType( LoadType serverType )
        {
            switch( serverType )
            {
                case LoadType.Season:           return IntegrationRecordSubScene.Type.Season;
                case LoadType.VersusAction:     return IntegrationRecordSubScene.Type.VersusAction;
                case LoadType.VersusSimul:      return IntegrationRecordSubScene.Type.VersusSimul;
                    
            }
            return IntegrationRecordSubScene.Type.None;
        }

        /// <summary>
        /// Only the three modes shared with the server map one-to-one; None, HomerunRace and any
        /// other value fall back to LoadType.Season, e.g. HomerunRace → Season.
        /// </summary>
        public static LoadType ConvertByServerModeType( IntegrationRecordSubScene.Type mode )
        {
            switch( mode )
            {
                case IntegrationRecordSubScene.Type.Season:         return LoadType.Season;
                case IntegrationRecordSubScene.Type.VersusAction:   return LoadType.VersusAction;
                case IntegrationRecordSubScene.Type.VersusSimul:    return LoadType.VersusSimul;
            }
            return LoadType.Season;
        }

        /// <summary>
        /// Same mapping as GetClientModeType but static, so it needs no SetInfo instance; unknown
        /// server values give Type.None.
        /// </summary>
        public static IntegrationRecordSubScene.Type ConvertByModeType( int serverModeType )
        {
            switch( (LoadType)serverModeType )
            {
                case LoadType.Season:           return IntegrationRecordSubScene.Type.Season;
                case LoadType.VersusAction:     return IntegrationRecordSubScene.Type.VersusAction;
                case LoadType.VersusSimul:      return IntegrationRecordSubScene.Type.VersusSimul;
            }
            return IntegrationRecordSubScene.Type.None;
        }
        
    }
}
