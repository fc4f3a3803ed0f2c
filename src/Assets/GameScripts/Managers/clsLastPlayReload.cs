/*
 * Records one join and can undo it once. mtdConfigureLastPlay must run first: it snapshots the two
 * nodes' positions and the previous color. mtdExecuteReloadLastPlay replaces the node found at the
 * main position with two freshly spawned nodes of the previous color. A coroutine then slides the
 * second node back to its old position and destroys this object, so each instance serves a single
 * undo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace NSGamePlay
{
    public class clsLastPlayReload : MonoBehaviour
    {
        /// <summary>
        /// Nodes spawned by the undo; only the sub one is moved afterwards.
        /// </summary>
        private GameObject refNodeColorMain;
        private GameObject refNodeColorSubMain;

        public clsNodeColorLastPlay nodeColorMain;
        public clsNodeColorLastPlay nodeColorSubMain;

        /// <summary>
        /// Color value restored onto both spawned nodes.
        /// </summary>
        private byte nodeColorPrevius;

        public byte _nodeColorPrevius
        {
            get
            {
                return nodeColorPrevius;
            }
        }

        public void mtdConfigureLastPlay(byte argNodeColorPrevius, GameObject argRefNodeColorMain, GameObject argRefNodeColorSubMain)
        {
            // Positions are copied as Vector2 values at configure time, so later moves of the
            // original nodes do not change them.
            nodeColorMain = ScriptableObject.CreateInstance<clsNodeColorLastPlay>();
            nodeColorMain.mtdInit(argRefNodeColorMain.transform.position);

            nodeColorSubMain = ScriptableObject.CreateInstance<clsNodeColorLastPlay>();
            nodeColorSubMain.mtdInit(argRefNodeColorSubMain.transform.position);

            nodeColorPrevius = argNodeColorPrevius;

            print("LastPlayAdded");
        }

        public void mtdExecuteReloadLastPlay()
        {
            // Looks for a collider within 0.05 units on the "nodeColor" layer. If none is there,
            // nothing happens and this object stays alive.
            Collider2D tempNodeColorFind = Physics2D.OverlapCircle(nodeColorMain._position, 0.05f, LayerMask.GetMask("nodeColor"));

            if (tempNodeColorFind != null)
            {
                Destroy(tempNodeColorFind.gameObject);

                GameObject tempNodeColorPrefab = (GameObject)Resources.Load("prefabs/" + "nodeColor");

                refNodeColorMain = Instantiate(tempNodeColorPrefab, nodeColorMain._position, Quaternion.identity);
                clsNodeColor tempNodeColorScript = refNodeColorMain.GetComponent<clsNodeColor>();

                tempNodeColorScript.mtdExecuteAnimationAppear(0f);
                tempNodeColorScript._nodeColor = nodeColorPrevius;
                tempNodeColorScript._actualAnimation = (byte)clsNodeColor.animationList.appear;

                // The sub node also spawns at the main position, so it appears to split off before
                // sliding away.
                refNodeColorSubMain = Instantiate(tempNodeColorPrefab, nodeColorMain._position, Quaternion.identity);
                tempNodeColorScript = refNodeColorSubMain.GetComponent<clsNodeColor>();

                tempNodeColorScript.mtdExecuteAnimationAppear(0f);
                tempNodeColorScript._nodeColor = nodeColorPrevius;
                tempNodeColorScript._actualAnimation = (byte)clsNodeColor.animationList.appear;

                StartCoroutine(CouExecuteReloadLastPlay());
            }
        }

        IEnumerator CouExecuteReloadLastPlay()
        {
            // Moves at most 0.35 units per frame and stops within 0.005. For example, from 1.0
            // units away it takes three steps (0.65, 0.3, then 0) and exits on the fourth check.
            while (true)
            {
                float tempDistancePreviusPosition = Vector2.Distance(refNodeColorSubMain.transform.position, nodeColorSubMain._position);

                if (tempDistancePreviusPosition <= 0.005f) {
                    break;
                }

                refNodeColorSubMain.transform.position = Vector3.MoveTowards(refNodeColorSubMain.transform.position, nodeColorSubMain._position, 0.35f);

                yield return 0;
            }

            // Destroys the whole GameObject, ending this undo record.
            Destroy(this.gameObject);

        }
    }
}
