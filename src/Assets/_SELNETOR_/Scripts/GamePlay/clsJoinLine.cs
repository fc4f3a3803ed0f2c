/*
 * Line drawn from a touched node while the finger drags, snapped to the dominant axis. Each frame
 * it either follows the touch until it lands on another selectable node of the same color or, once
 * joined, slides the first node onto the second with the line stretched between them. When the two
 * meet, it removes the first node, upgrades the second, adds score, shows the gain and asks the
 * game manager to check the next level. Lifting the finger or losing the touch before a match
 * destroys the line. _refNodeColor1 has to be set before the first Update, since the selection
 * step reads it.
 */
using NSFeaturesUpdates;
using NSSingleton;
using NSSkins;
using UnityEngine;

namespace NSGamePlay
{
    // en este se crea el objeto de union de los nodos cada vez que el usuario arrastra el dedo desde un nodo

    public class clsJoinLine : MonoBehaviour
    {
        /// <summary>
        /// States run by Update: noone does nothing, selectSecondNode follows the finger, and
        /// joinNodesExecute animates the merge.
        /// </summary>
        enum actionList:byte
        {
            noone,
            selectSecondNode,
            joinNodesExecute
        }

        [Tooltip("Objeto para mostrarle al usuario el puntaje que hace al unir 2 nodos")]
        public GameObject prefabScoreShow; //objeto para mostrar la ganancia del score en cada unión

        GameObject refNodeColor1; // referencia al punto donde se inicio la union de los nodos
        GameObject refNodeColor2; // referencia al nodo que el usuario selecciona en la pantalla para crear la linea de union

        // para que la animacion se adecue al sprite
        float spriteWidth; 

        /// <summary>
        /// Following starts at once; the state moves on to joinNodesExecute only when a matching
        /// node is hit.
        /// </summary>
        byte actionActual = (byte)actionList.selectSecondNode;

        // referencia al gameManager para utilizar sus metodos
        clsAbstractGameManager refGameManager;

        Transform refNode1Join;
        Transform refNode2Join;
        Transform refNodeLineJoin;

        [SerializeField] SpriteRenderer spriteRendererNodeJoin1;
        [SerializeField] SpriteRenderer spriteRendererNodeLineJoin;
        [SerializeField] SpriteRenderer spriteRendererNodeJoin2;

        public GameObject _refNodeColor1
        {
            set
            {
                refNodeColor1 = value;
                byte tempNodeColor = refNodeColor1.GetComponent<clsNodeColor>()._nodeColor;
                GameObject tempSkinsManager = GameObject.FindGameObjectWithTag("SkinsManager");

                // Node colors are used as 1-based: color 1 takes entry 0 of the current skin's
                // color array.
                spriteRendererNodeJoin1.color = tempSkinsManager.GetComponent<SkinsManager>()._SOSkinActual._arrayColorNodes[tempNodeColor - 1];
                spriteRendererNodeLineJoin.color = tempSkinsManager.GetComponent<SkinsManager>()._SOSkinActual._arrayColorNodes[tempNodeColor - 1];
                spriteRendererNodeJoin2.color = tempSkinsManager.GetComponent<SkinsManager>()._SOSkinActual._arrayColorNodes[tempNodeColor - 1];
            }
        }

        public GameObject _refNodeColor2
        {
            set
            {
                refNodeColor2 = value;
            }
        }

        private void Awake()
        {
            // Sprite length in world units, used to turn a distance into the line's X scale.
            spriteWidth = 1.63f;
            refGameManager = GameObject.FindGameObjectWithTag("gameManager").GetComponent<clsAbstractGameManager>();

            // The child order is required: 0 is the start cap, 1 is the line and 2 is the end cap.
            refNode1Join = transform.GetChild(0);
            refNodeLineJoin = transform.GetChild(1);
            refNode2Join = transform.GetChild(2);
            // Aims the pieces at the current touch before the first Update.
            mtdRotateScalePieceTowardsMouse();
        }

        private void Update()
        {
            mtdExecuteActions();
        }

        //metodo que se encarga de ejecutar la accion de the update de este objeto mediante un switch y un emun
        private void mtdExecuteActions()
        {
            switch(actionActual)
            {
                case (byte)actionList.noone:

                    break;

                case (byte)actionList.selectSecondNode:
                    
                    mtdRotateScalePieceTowardsMouse();
                    
                    if (mtdSelectNodeColor())
                    {
                        actionActual = (byte)actionList.joinNodesExecute;
                    }
                    break;

                case (byte)actionList.joinNodesExecute:

                    mtdJoinNodesExecute();

                    break;

            }
        }

        //metodos que rotan la animacion de la linea mientras que el usuario mueve el dedo por la pantalla para que siempre este viendose la union
        private void mtdRotateScalePieceTowardsMouse()
        {
            // With no touch the pieces keep their last pose, and mtdSelectNodeColor then destroys
            // the line in the same frame.
            if(Input.touchCount == 0)
            {
                return;
            }

            Touch tempTouch = Input.GetTouch(0);

            Vector3 tempMousePosition = Camera.main.ScreenToWorldPoint(tempTouch.position);
            tempMousePosition[2] = 0;
            Vector3 tempDirection = tempMousePosition - transform.position;
            // Keeps only the larger axis, and ties go horizontal: an offset of (1.2, 0.5) becomes
            // (1.2, 0).
            if (Mathf.Abs(tempDirection[0]) >= Mathf.Abs(tempDirection[1]))
            {
                tempDirection[1] = 0;
            }
            else
            {
                tempDirection[0] = 0;
            }
            // LookRotation with Z as forward turns the up axis toward the direction; the extra 90
            // degrees turns the local X axis, along which the line is scaled, to point that way.
            Vector3 tempEulers = Quaternion.LookRotation(Vector3.forward, tempDirection).eulerAngles;
            refNode1Join.rotation = Quaternion.Euler(tempEulers[0], tempEulers[1], tempEulers[2] + 90);
            refNode2Join.rotation = Quaternion.Euler(tempEulers[0], tempEulers[1], tempEulers[2] + 90);
            refNode2Join.position = (refNode1Join.position + tempDirection);

            refNodeLineJoin.position = refNode1Join.position + tempDirection / 2;
            refNodeLineJoin.rotation = Quaternion.Euler(tempEulers[0], tempEulers[1], tempEulers[2] + 90);
            // Subtracts 0.85 for the caps and divides by the sprite width: a length of 2.48 gives
            // scale 1.
            refNodeLineJoin.localScale = new Vector3((tempDirection.magnitude - 0.85f) / spriteWidth, 1, 1);

            // Below 0.85 the scale goes negative and the line sprite is hidden, so only the caps
            // show.
            refNodeLineJoin.GetComponent<SpriteRenderer>().enabled = refNodeLineJoin.localScale.x >= 0;
        }

        void mtdRotateScalePieceTowardsNodes()
        {
            // Uses the real offset between the nodes, not the axis-snapped one, and reapplies it
            // every frame because the first node keeps moving.
            Vector3 tempDirection = refNodeColor2.transform.position - refNodeColor1.transform.position;
            Vector3 tempEulers = Quaternion.LookRotation(Vector3.forward, tempDirection).eulerAngles;

            refNode1Join.rotation = Quaternion.Euler(tempEulers[0], tempEulers[1], tempEulers[2] + 90);
            refNode2Join.rotation = Quaternion.Euler(tempEulers[0], tempEulers[1], tempEulers[2] + 90);

            refNode2Join.position = refNodeColor2.transform.position;
            refNode1Join.position = refNodeColor1.transform.position;
            

            refNodeLineJoin.position = refNode1Join.position + tempDirection / 2;
            refNodeLineJoin.rotation = Quaternion.Euler(tempEulers[0], tempEulers[1], tempEulers[2] + 90);
            refNodeLineJoin.localScale = new Vector3((tempDirection.magnitude - 0.85f) / spriteWidth, 1, 1);

        }
        //////////////////////////////////////////////////////////////////////////////

        // metodo que comprueba si el usuario ha solto el dedo y recibe el valor de la nueva pelotita a unir
        private bool mtdSelectNodeColor()
        {
            // The touch is gone: the line is discarded without changing the node, and Destroy
            // takes effect at the end of the frame.
            if (Input.touchCount == 0)
            {
                Destroy(gameObject);
                return false;
            }

            Touch tempTouch = Input.GetTouch(0);

            // The finger was lifted before reaching a match: the start node is set to shake and
            // mtdClearPossibleAdyacentNodesColor is run on it.
            if(tempTouch.phase == TouchPhase.Ended)
            {
                refNodeColor1.GetComponent<clsNodeColor>()._actualAnimation = (byte)clsNodeColor.animationList.shake;
                refNodeColor1.GetComponent<clsNodeColor>().mtdClearPossibleAdyacentNodesColor();
                Destroy(gameObject);
                return false;
            }

            Vector3 tempMousePosition = Camera.main.ScreenToWorldPoint(tempTouch.position);
            tempMousePosition[2] = 0;
            Vector3 tempDirection = tempMousePosition - transform.position;
            if (Mathf.Abs(tempDirection[0]) >= Mathf.Abs(tempDirection[1]))
            {
                tempDirection[1] = 0;
            }
            else
            {
                tempDirection[0] = 0;
            }

            Collider2D tempColliderOverLapCircle;
            // Probes a circle of radius 0.025 on the nodeColor layer at the snapped finger point,
            // so only a node under that point is caught.
            tempColliderOverLapCircle = Physics2D.OverlapCircle(transform.position + tempDirection, 0.025f, LayerMask.GetMask("nodeColor"));



            // The hit is accepted only when it is another object, has the same color and is still
            // selectable.
            if (tempColliderOverLapCircle != null && tempColliderOverLapCircle.gameObject.GetInstanceID() != refNodeColor1.GetInstanceID() && refNodeColor1.GetComponent<clsNodeColor>()._nodeColor == tempColliderOverLapCircle.GetComponent<clsNodeColor>()._nodeColor && tempColliderOverLapCircle.GetComponent<clsNodeColor>()._isSelectable)
            {
                refNodeColor2 = tempColliderOverLapCircle.gameObject;
                refNodeColor1.GetComponent<clsNodeColor>()._actualAnimation = (byte)clsNodeColor.animationList.isJoin;
                tempDirection = refNodeColor2.transform.position - refNodeColor1.transform.position;
                Vector3 tempEulers = Quaternion.LookRotation(Vector3.forward, tempDirection).eulerAngles;
                refNodeColor1.transform.rotation = Quaternion.Euler(tempEulers[0], tempEulers[1], tempEulers[2] + 90);
                // The last play is recorded with the color and both nodes before they are marked
                // unselectable.
                refGameManager.mtdAddLastPlay(refNodeColor1.GetComponent<clsNodeColor>()._nodeColor, refNodeColor2, refNodeColor1);
                                
                // Both nodes become unselectable, so this same check rejects them for any other
                // line.
                refNodeColor1.GetComponent<clsNodeColor>()._isSelectable = false;
                refNodeColor2.GetComponent<clsNodeColor>()._isSelectable = false;
                refNodeColor1.GetComponent<clsNodeColor>().mtdClearPossibleAdyacentNodesColor();

                return true;
            }
            else
            {
                return false;
            }
        }

        //////////////////////////////////////////////////////////////////////////
        
        public void mtdSetSpritesJoinLines(Sprite[] argSpritesLineJoin)
        {
        }

        // este metodo hace un lerp a la posicion entre ambos nodos y rota la linea por si esta cambia de posicion y comprueba la 
        // distancia para ver si ya los colores se unieron si lo estan destruye el objeto y manda a dibujar la pelota
        private bool mtdJoinNodesExecute()
        {
            float tempDistance = Vector2.Distance(refNodeColor1.transform.position, refNodeColor2.transform.position);
            // MoveTowards lands exactly on the target once it is within one step, so this zero
            // test is reached: from a distance of 1.0 with a step of 0.35, it gets there after
            // three moves.
            if (tempDistance == 0)
            {
                // DestroyImmediate removes the first node at once, so the tag search below no
                // longer counts it; Destroy on the line waits until the frame ends, and the rest
                // of this method still runs.
                DestroyImmediate(refNodeColor1);
                Destroy(gameObject);
                clsNodeColor tempNodeColor = refNodeColor2.GetComponent<clsNodeColor>();
                int tempScore = tempNodeColor.mtdUpdateColor();
                Debug.Log(tempScore);
                // The merged node stays selectable only while at least one other nodeColor-tagged
                // object remains.
                tempNodeColor._isSelectable = GameObject.FindGameObjectsWithTag("nodeColor").Length > 1;

                // The score is the value returned by mtdUpdateColor, minus one, plus
                // FeaturesUpdate's _gainScoreReal.
                refGameManager.mtdAddScore( tempScore -1 + FeaturesUpdate._instance._gainScoreReal);
                GameObject tempShowScore = Instantiate(prefabScoreShow, refNodeColor2.transform.position, Quaternion.identity);
                // The popup shows 0.75 plus FeaturesUpdate's _gainTimeReal, not the score.
                tempShowScore.GetComponent<clsTextScoreShow>().mtdSetTextScoreShow("+" + (0.75f + FeaturesUpdate._instance._gainTimeReal).ToString());

                refGameManager.mtdCheckNextLvl();

                return true;
            }
            // The step per frame is 0.35 plus FeaturesUpdate's _joinSpeedReal, in world units.
            refNodeColor1.transform.position = Vector3.MoveTowards(refNodeColor1.transform.position, refNodeColor2.transform.position, 0.35f + FeaturesUpdate._instance._joinSpeedReal);
            mtdRotateScalePieceTowardsNodes();

            return false;
        }
    }
}
