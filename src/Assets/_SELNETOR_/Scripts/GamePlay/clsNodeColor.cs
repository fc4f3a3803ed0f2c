using System.Collections;
using System.Collections.Generic;
using NSForms;
using NSSkins;
using UnityEngine;

namespace NSGamePlay
{
    // nodo de la tabla, al unir dos nodos del mismo color el que queda pasa al color siguiente

    public class clsNodeColor : MonoBehaviour
    {
        /// <summary>
        /// Member names go to Animator.Play as state names, so each must match a state in the
        /// node's Animator.
        /// </summary>
        public enum animationList : byte
        {
            idle,
            appear,
            shake,
            isJoin
        }

        [SerializeField] SpriteRenderer spriteRendererGlow; // brillo que marca un posible nodo para unir

        SpriteRenderer refSpriteRenderer;
        Animator refAnimator;

        byte nodeColor;
        byte actualAnimation;
        bool isSelectable = true;

        // nodos iluminados como posibles uniones de este nodo
        List<clsNodeColor> listPossibleAdyacentNodes = new List<clsNodeColor>();

        private void Awake()
        {
            refSpriteRenderer = GetComponent<SpriteRenderer>();
            refAnimator = GetComponent<Animator>();
        }

        public byte _nodeColor
        {
            get
            {
                return nodeColor;
            }
            set
            {
                nodeColor = value;
                // Colors start at 1: color 1 reads index 0 of both arrays, and color 3 reads index
                // 2. Both arrays need an entry for every color a node can reach.
                refSpriteRenderer.color = mtdSkinActual()._arrayColorNodes[nodeColor - 1];
                refSpriteRenderer.sprite = mtdFormActual()._arrayFormsNodes[nodeColor - 1];
            }
        }

        public bool _isSelectable
        {
            get
            {
                return isSelectable;
            }
            set
            {
                isSelectable = value;
            }
        }

        public byte _actualAnimation
        {
            get
            {
                return actualAnimation;
            }
            set
            {
                actualAnimation = value;
                // Layer -1 and normalized time 0 restart the state from its first frame, even when
                // it is already playing.
                refAnimator.Play(((animationList)actualAnimation).ToString(), -1, 0);
            }
        }

        // sube el nodo al color siguiente y devuelve el nuevo color
        public int mtdUpdateColor()
        {
            _nodeColor++;

            return nodeColor;
        }

        public void mtdExecuteAnimationAppear(float argDelay)
        {
            StartCoroutine(CouExecuteAnimationAppear(argDelay));
        }

        IEnumerator CouExecuteAnimationAppear(float argDelay)
        {
            // If the object is disabled or destroyed during the wait, the coroutine stops and the
            // animation never plays.
            yield return new WaitForSeconds(argDelay);

            _actualAnimation = (byte)animationList.appear;
        }

        // ilumina el nodo mas cercano del mismo color en cada direccion (arriba, abajo, izquierda, derecha)
        public void mtdShowPossibleAdyacentNodesColor()
        {
            Vector2[] tempDirections = { new Vector2(0, 1), new Vector2(0, -1), new Vector2(-1, 0), new Vector2(1, 0) };

            foreach (Vector2 tempDirection in tempDirections)
            {
                clsNodeColor tempNodeNearest = null;
                float tempDistanceNearest = float.MaxValue;

                foreach (GameObject tempNodeColorObject in GameObject.FindGameObjectsWithTag("nodeColor"))
                {
                    clsNodeColor tempNodeColor = tempNodeColorObject.GetComponent<clsNodeColor>();
                    Vector2 tempOffset = tempNodeColorObject.transform.position - transform.position;
                    // The dot product gives the distance along the direction, and the cross
                    // product the distance off that line. For up with offset (0.02, 3), along is 3
                    // and off is 0.02, so it is kept; with offset (1, 3), off is 1, so it is
                    // rejected.
                    float tempDistance = tempOffset.x * tempDirection.x + tempOffset.y * tempDirection.y;
                    float tempDistanceToLine = Mathf.Abs(tempOffset.x * tempDirection.y - tempOffset.y * tempDirection.x);

                    // Only nodes ahead (distance above 0) count, of the same color, selectable and
                    // within 0.05 of the row or column; the closest wins.
                    if (tempNodeColor != this && tempNodeColor.nodeColor == nodeColor && tempNodeColor.isSelectable && tempDistance > 0 && tempDistanceToLine < 0.05f && tempDistance < tempDistanceNearest)
                    {
                        tempNodeNearest = tempNodeColor;
                        tempDistanceNearest = tempDistance;
                    }
                }

                if (tempNodeNearest != null)
                {
                    tempNodeNearest.mtdSetGlow(true);
                    // Not cleared here, so calling again before the clear adds the same nodes
                    // twice.
                    listPossibleAdyacentNodes.Add(tempNodeNearest);
                }
            }
        }

        public void mtdClearPossibleAdyacentNodesColor()
        {
            foreach (clsNodeColor tempNodeColor in listPossibleAdyacentNodes)
            {
                // A node destroyed after being lit compares equal to null in Unity and is skipped.
                if (tempNodeColor != null)
                {
                    tempNodeColor.mtdSetGlow(false);
                }
            }

            listPossibleAdyacentNodes.Clear();
        }

        private void mtdSetGlow(bool argActive)
        {
            spriteRendererGlow.enabled = argActive;
            spriteRendererGlow.sprite = mtdFormActual()._arrayFormsBrillo[nodeColor - 1];
            spriteRendererGlow.color = refSpriteRenderer.color;
        }

        private SOSkin mtdSkinActual()
        {
            return GameObject.FindGameObjectWithTag("SkinsManager").GetComponent<SkinsManager>()._SOSkinActual;
        }

        private soForms mtdFormActual()
        {
            return GameObject.FindGameObjectWithTag("FormsManager").GetComponent<clsFormsManger>()._SOFormsActual;
        }
    }
}
