/*
 * Adventure mode. On Start it loads the level index stored in the profile and turns on node
 * selection. When a check finds one node left, it advances the profile, loads the next level and
 * grants one more undo, up to ten.
 */
using System.Collections;
using UnityEngine;
using NSCanvasManager;

namespace NSGamePlay
{
    //modo aventura: los niveles siguen uno tras otro, sin reloj
    public class clsGameManagerModeHistory : clsAbstractGameManager
    {
        void Start()
        {
            // Must come first: the profile and levels manager it finds are used just below.
            mtdInitAbstract();

            refCanvasManager = this.mtdFindTagComponent<clsCanvasManagerModeHistory>("canvas");
            refNodeSelector = this.mtdFindTagComponent<clsNodeSelector>("nodeSelector");

            refLevelsManager.mtdLoadLevelIndex(refPlayerProfile._levelIndexModeAventure);

            refNodeSelector.mtdSetEnable(true);
        }

        #region Next Level
        protected override void eventOnNextLvl()
        {
            refPlayerProfile._levelIndexModeAventure++;
        }

        protected override IEnumerator CouCheckNextLvl()
        {
            yield return new WaitForSeconds(0.25f);

            GameObject[] tempNodeColorCount = GameObject.FindGameObjectsWithTag("nodeColor");

            // One node left means the table is solved, since the levels manager builds every table
            // from one node by splits. Zero nodes does not count as solved.
            if (tempNodeColorCount.Length == 1)
            {
                // The index is raised before the load. For example, after index 4 the check loads
                // level 5, whose table makes up to 6 splits and so up to 7 nodes.
                delegateExeOnLvlNext();
                refLevelsManager.mtdLoadLevelIndex(refPlayerProfile._levelIndexModeAventure);

                countReloadLastPlay++;

                // Caps the undo count: finishing a table with 10 undos stored leaves it at 10.
                if (countReloadLastPlay > 10)
                {
                    countReloadLastPlay = 10;
                }

                refCanvasManager.mtdSetTextCountReturnLastPlay();
                ((clsCanvasManagerModeHistory)refCanvasManager).mtdSetTextLvl();
            }
        }
        #endregion
    }
}
