/*
 * Base for the game-mode managers. It finds the player profile and level manager by tag, keeps one
 * play that can be undone, counts the undos left, and hands level completion to a coroutine the
 * subclass supplies. mtdInitAbstract must run first, because it fills those references and binds
 * delegateExeOnLvlNext to eventOnNextLvl. The subclass must also set refCanvasManager before
 * scoring or undoing. mtdAddLastPlay replaces any earlier undo, mtdReturnLastPlay spends one, and
 * mtdReloadTable rebuilds the current table and forgets the undo.
 */
using System;
using System.Collections;
using UnityEngine;
using NSCanvasManager;
using NSGameDificult;
using NSPlayerProfile;
using NSUtilities;

namespace NSGamePlay
{
    public abstract class clsAbstractGameManager : clsAbstractFindObject
    {
        //referencias a scripts
        protected clsPlayerProfile refPlayerProfile;
        protected clsAbstractCanvasManager refCanvasManager;
        protected clsNodeSelector refNodeSelector;
        protected clsLevelsManager refLevelsManager;

        //cantidad de veces que el jugador puede deshacer su ultima jugada
        protected int countReloadLastPlay;

        //se ejecuta cada vez que se pasa al nivel siguiente
        protected Action delegateExeOnLvlNext;

        //ultima jugada de la tabla, la que se puede deshacer
        private clsLastPlayReload refLastPlayReload;

        /// <summary>
        /// Read-only from outside; only subclasses and mtdReturnLastPlay change the count.
        /// </summary>
        public int _countReloadLastPlay
        {
            get
            {
                return countReloadLastPlay;
            }
        }

        protected void mtdInitAbstract()
        {
            refPlayerProfile = mtdFindTagComponent<clsPlayerProfile>("playerProfile");
            refLevelsManager = mtdFindTagComponent<clsLevelsManager>("levelsManager");

            // Until this runs the delegate is null, so the subclass's next-level check would throw
            // if it fired earlier.
            delegateExeOnLvlNext = eventOnNextLvl;
        }

        protected abstract void eventOnNextLvl();

        protected abstract IEnumerator CouCheckNextLvl();

        public virtual void mtdAddScore(int argScore)
        {
            refCanvasManager.mtdAddScore(argScore, true);
        }

        public void mtdCheckNextLvl()
        {
            StartCoroutine(CouCheckNextLvl());
        }

        #region Last Play
        public void mtdAddLastPlay(byte argNodeColorPrevius, GameObject argRefNodeColorMain, GameObject argRefNodeColorSubMain)
        {
            // Only the newest play can be undone, so the previous undo object is destroyed before
            // the new one is made.
            if (refLastPlayReload != null)
            {
                Destroy(refLastPlayReload.gameObject);
            }

            refLastPlayReload = new GameObject("lastPlayReload").AddComponent<clsLastPlayReload>();
            refLastPlayReload.mtdConfigureLastPlay(argNodeColorPrevius, argRefNodeColorMain, argRefNodeColorSubMain);
        }

        public bool mtdGetLastPlayAvaible()
        {
            return countReloadLastPlay > 0 && refLastPlayReload != null;
        }

        public void mtdReturnLastPlay()
        {
            if (mtdGetLastPlayAvaible())
            {
                refLastPlayReload.mtdExecuteReloadLastPlay();
                // Dropping the reference makes mtdGetLastPlayAvaible false until the next play, so
                // one play cannot be undone twice.
                refLastPlayReload = null;

                countReloadLastPlay--;
                refCanvasManager.mtdSetTextCountReturnLastPlay();
            }
        }
        #endregion

        public void mtdReloadTable()
        {
            refLevelsManager.mtdReloadLevel();

            // Reloading clears the table, which destroys any clsLastPlayReload object, so the
            // reference is cleared to match.
            refLastPlayReload = null;
        }
    }
}
