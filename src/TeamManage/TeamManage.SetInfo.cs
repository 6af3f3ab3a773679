/*
 * Holds the state of one lineup-editing session: the content and roster being edited, the two
 * picked cards (dest and src), which side was picked first and which was changed last, and the
 * sort and filter choices. lineupType and isDH are not kept in fields. They are read and written
 * through PlayerPrefs on every access, under keys built from the content type name and the roster
 * number, so they outlast this object. Each Set or Reset call for a card updates that CardInfo
 * first, then recomputes changeType and firstType from which cards are valid.
 */
using UnityEngine;

namespace TeamManage
{
    /// <summary>
    /// 라인업 필요 정보
    /// </summary>
    public class SetInfo
    {
        public ContentsType contentsType { get; private set; }
        public string regName { get { return contentsType.ToString(); } }
        public int rosterNo { get; private set; }

        /// <summary>
        /// A card counts as valid only when its player exists and has a uniqueID above 0; a reset
        /// card reports uID 0.
        /// </summary>
        public class CardInfo
        {
            public CardInfo() { Reset(); }

            public PlayerBase player { get; private set; }
            public int uID { get { return null != player ? player.uniqueID : 0; } }
            public bool isValid { get { return 0 < this.uID ? true : false; } }
            public Roster.SelectCardType selType { get; private set; }

            public void SetCard(PlayerBase _player, Roster.SelectCardType _type)
            {
                this.player = null;

                this.player = _player;
                this.selType = _type;
            }

            public void Reset()
            {
                this.player = null;
                this.selType = Roster.SelectCardType.None;
            }
        }
        public CardInfo destInfo { get; private set; }
        public PlayerBase destPlayer { get { return destInfo.player; } }
        public int destUID { get { return destInfo.uID; } }
        public Roster.SelectCardType destSelType { get { return destInfo.selType; } }
        public bool isDestCard { get { return destInfo.isValid; } }
        public bool isDestChange { get { return Roster.ChangeCardType.Dest == changeType; } }
        public bool isDestBlind { get { return Roster.ChangeCardType.Dest == firstType; } }
        

        public CardInfo srcInfo { get; private set; }
        public PlayerBase srcPlayer { get { return srcInfo.player; } }
        public int srcUID { get { return srcInfo.uID; } }
        public Roster.SelectCardType srcSelType { get { return srcInfo.selType; } }
        public bool isSrcCard { get { return srcInfo.isValid; } }
        public bool isSrcChange { get { return Roster.ChangeCardType.Src == changeType; } }
        public bool isSrcBlind { get { return Roster.ChangeCardType.Src == firstType; } }

        public Roster.LineupType lineupType {
            // For example, content type Foo and roster 2 give the key
            // "Foo_TeamManageRoster2_LineupType". With no saved value, the getter returns the enum
            // value for 0.
            get { return (Roster.LineupType)PlayerPrefs.GetInt( string.Format( "{0}_TeamManageRoster{1}_LineupType", regName, rosterNo ), 0 ); }
            private set { PlayerPrefs.SetInt(string.Format("{0}_TeamManageRoster{1}_LineupType", regName, rosterNo), (int)value); }
        }
        public bool isPitcherType { get { return Roster.LineupType.Pitcher == lineupType; } }
        
        public bool isDH
        {
            // Stored as 1 or 0 under its own key; any non-zero saved value reads as true.
            get { return 0 == PlayerPrefs.GetInt( string.Format( "{0}_TeamManageRoster{1}_DH", regName, rosterNo ), 0 ) ? false : true; }
            private set { PlayerPrefs.SetInt( string.Format( "{0}_TeamManageRoster{1}_DH", regName, rosterNo ), value ? 1 : 0 ); }
        }
        /// <summary>
        /// Byte view of isDH: reading gives 1 or 0, and writing any non-zero byte stores true.
        /// </summary>
        public byte btDH
        {
            get { return ( isDH ) ? (byte)1 : (byte)0; }
            set { isDH = ( value == 0 ) ? false : true; }
        }
        

        public int starterPitcher { get; private set; }

        public Roster.PlayerSortType sortType { get; private set; }
        public Roster.PositionFilterType filterType { get; private set; }
        public Roster.ChangeCardType firstType { get; private set; }
        public Roster.ChangeCardType changeType { get; private set; }
        public Roster.StepType stepType { get; private set; }

        /// <summary>
        /// Each access fetches the singleton again; nothing is cached in this object.
        /// </summary>
        public CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
        public RosterManager rosterMgr { get { return Singleton<RosterManager>.Inst; } }
        public StaffManager staffMgr { get { return Singleton<StaffManager>.Inst; } }

        /// <summary>
        /// contentsType and rosterNo are set first because the lineupType and isDH setters build
        /// their keys from them. Without force, the saved values are left as they are and
        /// _lineupType and bDHo have no effect.
        /// </summary>
        public SetInfo(ContentsType type, int _rosterNo, Roster.LineupType _lineupType, bool bDHo = false, bool force = false )
        {
            this.contentsType = type;
            this.rosterNo = _rosterNo;
            if (force)
            {
                this.lineupType = _lineupType;
                this.isDH = bDHo;
            }

            this.changeType = Roster.ChangeCardType.None;

            this.destInfo = new CardInfo();
            this.srcInfo = new CardInfo();
        }

        public void SetStepType(Roster.StepType type)
        {
            stepType = type;
        }

        public void SetLineupType(Roster.LineupType type)
        {
            lineupType = type;
        }

        public void SetDHType(bool bDHo)
        {
            isDH = bDHo;
        }

        public void SetStarterPitcher( int starter )
        {
            starterPitcher = starter;
        }
        
        /// <summary>
        /// The card is stored before the helpers run, so their isSrcCard and isDestCard checks see
        /// the new pick.
        /// </summary>
        public void SetDestInfo(PlayerBase player, Roster.SelectCardType type)
        {
            destInfo.SetCard(player, type);
            SetDestChangeType();
            SetFirstType();
        }
        
        public void ResetDestInfo()
        {
            destInfo.Reset();
            SetDestChangeType();
            SetFirstType();
        }

        /// <summary>
        /// changeType becomes Dest only when a src card is already held, marking dest as the side
        /// just changed; with no src it stays None. ResetDestInfo also runs this, so clearing dest
        /// while src is held still gives Dest.
        /// </summary>
        void SetDestChangeType()
        {
            changeType = Roster.ChangeCardType.None;
            if ( isSrcCard )
            {
                changeType = Roster.ChangeCardType.Dest;
            }
        }

        public void SetSrcInfo(PlayerBase player, Roster.SelectCardType type)
        {
            srcInfo.SetCard(player, type);
            SetSrcChangeType();
            SetFirstType();
        }

        public void ResetSrcInfo()
        {
            srcInfo.Reset();
            SetSrcChangeType();
            SetFirstType();
        }

        /// <summary>
        /// Mirror of SetDestChangeType: changeType becomes Src only when a dest card is held.
        /// </summary>
        void SetSrcChangeType()
        {
            changeType = Roster.ChangeCardType.None;
            if (isDestCard)
            {
                changeType = Roster.ChangeCardType.Src;
            }
        }

        /// <summary>
        /// Always ends with changeType and firstType at None, since SetFirstType returns None once
        /// neither card is valid. The filter resets from the saved lineup type: Off for the pitcher
        /// lineup, In for any other lineup.
        /// </summary>
        public void ResetCardUID()
        {
            destInfo.Reset();
            srcInfo.Reset();
            changeType = Roster.ChangeCardType.None;
            filterType = isPitcherType ? Roster.PositionFilterType.Off : Roster.PositionFilterType.In;
            SetFirstType();
        }

        /// <summary>
        /// Keeps the side that was picked first for as long as that side stays valid. Trace: dest
        /// picked alone gives Dest; picking src next keeps Dest; resetting dest while src remains
        /// switches to Src; resetting the last card gives None.
        /// </summary>
        Roster.ChangeCardType SetFirstType()
        {
            if(Roster.ChangeCardType.None ==  firstType )
            {
                if( isDestCard == true && isSrcCard == false  )
                {
                    firstType = Roster.ChangeCardType.Dest;
                }
                else if( isDestCard == false && isSrcCard == true)
                {
                    firstType = Roster.ChangeCardType.Src;
                }
            }
            else if( Roster.ChangeCardType.Dest == firstType )
            {
                if( isDestCard == false )
                {
                    if( isSrcCard == true )
                    {
                        firstType = Roster.ChangeCardType.Src;
                    }
                    else
                    {
                        firstType = Roster.ChangeCardType.None;
                    }
                }
            }
            else
            {
                if( isSrcCard == false )
                {
                    if(isDestCard == true)
                    {
                        firstType = Roster.ChangeCardType.Dest;
                    }
                    else
                    {
                        firstType = Roster.ChangeCardType.None;
                    }
                }
            }

            return firstType;
        }

        /// <summary>
        /// Looser rule than SetFirstType: once set, the value is kept even if that side is cleared,
        /// and it returns to None only when both cards are empty.
        /// </summary>
        Roster.ChangeCardType SetFirstTypeX()
        {
            if (Roster.ChangeCardType.None == firstType)
            {
                if (isDestCard == true && isSrcCard == false)
                {
                    firstType = Roster.ChangeCardType.Dest;
                }
                else if (isDestCard == false && isSrcCard == true)
                {
                    firstType = Roster.ChangeCardType.Src;
                }
            }
            else
            {
                if (isDestCard == false && isSrcCard == false) firstType = Roster.ChangeCardType.None;
            }
            return firstType;
        }

        public void SetSortType( Roster.PlayerSortType type )
        {
            sortType = type;
        }

        public void SetFilterType(Roster.PositionFilterType type)
        {
            filterType = type;
        }

    }

}
