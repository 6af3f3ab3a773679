/*
 * Runs a two-phase state switch for a match. SetState only records a pending state, and Update
 * first lets the game module and its UI update in the current state, then applies the pending
 * change. A change calls Exit for the old state on both module and UI, hands off modules when
 * leaving TurnEnd, and then calls Enter for the new state. GameStateUI fans the same enter, update
 * and exit callbacks out to a list of registered UI handlers.
 */
using UnityEngine;

namespace Match
{
    public class GameState
    {
    	public GameState()
        {
            curState = StateType.None;
            nextState = StateType.None;
        }

        #region Properties
        /// <summary>
        /// Looked up through Instance on every access rather than cached.
        /// </summary>
        GameManager gameMgr                                 { get { return Instance.gameMgr; } }
        public StateType                            curState  { get; private set; }
        public StateType                            nextState { get; private set; }
        #endregion

        public void SetState(StateType type, bool force = false)
        {
    		// A second request before the pending one is applied only logs a warning, and the
    		// newest type replaces it.
    		if ( nextState != StateType.None )
    		{
    			Debug.LogWarning( "Already Change GameState : " + nextState );
    		}
            nextState                                       = type;
            // force applies the change inside this call instead of at the end of the next Update.
            if ( force )
            {
                OnNextState();
            }
        }

        void OnNextState()
        {
            if ( nextState == StateType.None )
            {
                return;
            }

            // Requesting the state that is already current skips Exit but still reaches Enter, so
            // that state's Enter runs again.
            if ( curState != nextState )
            {
                gameMgr.gameModule.Exit( curState );
                gameMgr.gameModuleUI.Exit( curState );
                if ( curState == StateType.TurnEnd )
                {
                    // OnChange runs before nextModuleType is read, so the UI switches to the
                    // module type reported after that call.
                    gameMgr.gameModule.OnChange();
                    gameMgr.gameModuleUI.Change( gameMgr.gameModule.nextModuleType, true );
                }
                curState                                    = nextState;
            }
            else
            {
                Debug.LogWarning( "Same GameState : " + curState );
            }
            // nextState is cleared before Enter, so a SetState issued from an Enter handler stays
            // pending for the next Update instead of being wiped.
            nextState                                       = StateType.None;
            gameMgr.gameModule.Enter( curState );
            gameMgr.gameModuleUI.Enter( curState );
        }

        public void Update()
        {
            gameMgr.gameModule.Update( curState );
            gameMgr.gameModuleUI.Update( curState );
            // The transition comes after the updates, so a state requested during them is entered
            // at the end of this same call.
            OnNextState();
        }
    }

    public class GameStateUI : IGameStateUI
    {
        protected System.Collections.Generic.List<IGameStateUI> gsUIs   = new System.Collections.Generic.List<IGameStateUI>();

        #region Func
        public void Add(IGameStateUI gsUI)
        {
            if ( null == gsUI )
                return;
            
            // Duplicates are not checked, so a handler added twice gets each callback twice, and
            // Del removes one occurrence per call.
            gsUIs.Add(gsUI);
        }

        public void Clear()
        {
            gsUIs.Clear();
        }

        public void Del(IGameStateUI gsUI)
        {
            if ( null == gsUI )
                return;

            gsUIs.Remove(gsUI);
        }
        #endregion

        #region IGameStateUI
        //해당 UI가 유효한 상태인가?
        public bool isActive
        {
            get
            {
                return true;
            }
        }
        public void OnEnter(StateType type)
        {
            // OnEnter reaches every non-null handler, while OnUpdate and OnExit skip handlers
            // whose isActive is false.
            foreach(IGameStateUI gsUI in gsUIs)
            {
                gsUI?.OnEnter(type);
            }
        }
        public void OnUpdate(StateType type)
        {
            foreach(IGameStateUI gsUI in gsUIs)
            {
                if ( null != gsUI && gsUI.isActive )
                    gsUI.OnUpdate(type);
            }
        }
        public void OnExit(StateType type)
        {
            foreach(IGameStateUI gsUI in gsUIs)
            {
                if ( null != gsUI && gsUI.isActive )
                    gsUI.OnExit(type);
            }
        }
        #endregion
    }
}
