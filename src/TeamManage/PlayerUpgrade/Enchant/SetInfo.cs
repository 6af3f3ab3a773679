/*
 * Holds one enchant selection: the target player, the material player and the chosen item, plus an
 * unlock ID and the target's next price. The derived ID, enchant and price properties return 0
 * when their source is null, and the is-properties return false. Clearing the target or material
 * through the setters also drops the chosen item.
 */
namespace TeamManage.PlayerUpgrade.Enchant
{
    public class SetInfo
    {
        public ItemData selItemData;

        #region Properties
        public PlayerBase targetBase
        {
            private set;
            get;
        }

        public int targetUniqueID
        {
            get
            {
                return ( null != targetBase ? targetBase.uniqueID : 0 );
            }
        }

        public int targetEnchant
        {
            get
            {
                return ( null != targetBase ? targetBase.playerEnchant : 0 );
            }
        }

        /// <summary>
        /// The current price comes from the player. The next price is stored separately, through
        /// SetNextPrice or its public setter.
        /// </summary>
        public long targetCurrPrice
        {
            get
            {
                return ( null != targetBase ? targetBase.price : 0 );
            }
        }

        public long targetNextPrice
        {
            set;
            get;
        }
        public bool isTarget
        {
            get
            {
                return ( null != targetBase ? true : false );
            }
        }

        public PlayerBase materialBase
        {
            private set;
            get;
        }

        public int materialUniqueID
        {
            get
            {
                return ( null != materialBase ? materialBase.uniqueID : 0 );
            }
        }
        public bool isMaterial
        {
            get
            {
                return ( null != materialBase ? true : false );
            }
        }

        public int unlockUID
        {
            private set;
            get;
        }

        public int itemUniqueID
        {
            get
            {
                return ( null != selItemData ? selItemData.nUniqueID : 0 );
            }
        }
        public bool isItemData
        {
            get
            {
                return ( null != selItemData ? true : false );
            }
        }
        #endregion

        public void SetUnlockUID( int unLock )
        {
            unlockUID = unLock;
        }
        public void SetTargetBase( PlayerBase player )
        {
            targetBase = player;

            // Passing null clears selItemData, so no item choice is kept without a target. A
            // non-null player keeps the current item.
            if ( !isTarget )
                ResetItemData();
        }

        public void SetMaterialBase( PlayerBase player )
        {
            materialBase = player;

            if ( !isMaterial )
                ResetItemData();
        }

        public void ResetMaterialBase()
        {
            materialBase = null;
            ResetItemData();
        }

        public void SetNextPrice( long price )
        {
            targetNextPrice = price;
        }

        /// <summary>
        /// Without force the call toggles. With item 5 selected, passing item 5 clears it and
        /// passing item 7 replaces it. With nothing selected, a non-forced call changes nothing, so
        /// a first selection needs force set to true. With force, the given item is stored, even if
        /// it is null.
        /// </summary>
        public void SetItemData( ItemData itData, bool force )
        {
            if ( !force )
            {
                if ( isItemData )
                    selItemData = ( selItemData.nUniqueID == itData.nUniqueID ? null : itData );
            }
            else
            {
                selItemData = itData;
            }
        }

        public void ResetItemData()
        {
            selItemData = null;
        }
        
    }
}
