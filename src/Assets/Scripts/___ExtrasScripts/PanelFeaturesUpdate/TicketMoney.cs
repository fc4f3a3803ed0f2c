/*
 * Flies a ticket icon toward the money icon given through _transformMoneyText, fading the icon on
 * the way, and destroys the ticket once it is within minDistanceToPay.
 */
using UnityEngine;
using UnityEngine.UI;

namespace NSFeaturesUpdates
{
    public class TicketMoney : MonoBehaviour
    {
        private Transform transformMoneyText;
        [SerializeField]
        private float minDistanceToPay;
        [SerializeField]
        private float velocityTicketMoney;
        [SerializeField]
        private Image imageIcon;


        public Transform _transformMoneyText { set => transformMoneyText = value; }
        void Update()
        {
            MoveTowardsMoneyText();
        }
        void MoveTowardsMoneyText()
        {
            // Covers the same fraction of the remaining gap each frame, so the ticket slows as it
            // nears the target and relies on the distance check to finish.
            transform.position = Vector3.Lerp(transform.position, transformMoneyText.position, velocityTicketMoney);
            imageIcon.color = new Color(imageIcon.color.r, imageIcon.color.g, imageIcon.color.b, Mathf.Lerp(imageIcon.color.a, 0f, .04f));


            if (Vector3.Distance(transform.position, transformMoneyText.position) <= minDistanceToPay)
            {
                Destroy(gameObject);
            }
        }
    }
}
