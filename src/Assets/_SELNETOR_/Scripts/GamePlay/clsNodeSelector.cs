/*
 * Watches for a new touch on a node once enabled. A touch that begins on a selectable node, while
 * no join line exists, spawns a join line at that node and highlights the nodes it could join. In
 * time-trial mode the same touch also sets the clock running.
 */
using UnityEngine;

namespace NSGamePlay
{
    // cuando el usuario toca un nodo se crea desde ese nodo el objeto de union

    public class clsNodeSelector : MonoBehaviour
    {
        /// <summary>
        /// False until mtdSetEnable(true); the adventure manager sets it in its Start.
        /// </summary>
        bool isEnable;

        public void mtdSetEnable(bool argEnable)
        {
            isEnable = argEnable;
        }

        private void Update()
        {
            // Only the first touch in its Began phase counts, and only while no object tagged
            // JoinLine exists. A touch that began while a line existed is ignored even after that
            // line is gone.
            if (!isEnable || Input.touchCount == 0 || Input.GetTouch(0).phase != TouchPhase.Began || GameObject.FindGameObjectWithTag("JoinLine") != null)
            {
                return;
            }

            Vector3 tempTouchPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
            // The 0.025-unit radius means the touch must fall almost on a node's collider; only
            // the nodeColor layer is searched.
            Collider2D tempNodeColorFind = Physics2D.OverlapCircle(tempTouchPosition, 0.025f, LayerMask.GetMask("nodeColor"));

            if (tempNodeColorFind == null || !tempNodeColorFind.GetComponent<clsNodeColor>()._isSelectable)
            {
                return;
            }

            GameObject tempJoinLinePrefab = (GameObject)Resources.Load("prefabs/" + "joinLine");
            GameObject tempJoinLine = Instantiate(tempJoinLinePrefab, tempNodeColorFind.transform.position, Quaternion.identity);

            // The join line is given its starting node here, right after it is created at that
            // node's position.
            tempJoinLine.GetComponent<clsJoinLine>()._refNodeColor1 = tempNodeColorFind.gameObject;
            tempNodeColorFind.GetComponent<clsNodeColor>().mtdShowPossibleAdyacentNodesColor();

            // en el modo contrarreloj el reloj corre desde el primer toque de cada tabla
            clsGameManagerModeTimeTrial tempGameManagerModeTimeTrial = GameObject.FindGameObjectWithTag("gameManager").GetComponent<clsGameManagerModeTimeTrial>();

            // In other modes the game manager has no time-trial component, so this lookup gives
            // null and nothing changes. The value is set on every selection that passes the checks
            // above.
            if (tempGameManagerModeTimeTrial != null)
            {
                tempGameManagerModeTimeTrial._discountTime = 1;
            }
        }
    }
}
