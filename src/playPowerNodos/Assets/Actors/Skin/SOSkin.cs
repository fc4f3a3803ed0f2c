/*
 * One skin asset: the node colors and the shop price, both set in the inspector and exposed
 * read-only.
 */
using UnityEngine;

namespace NSSkins
{
    [CreateAssetMenu(menuName = "NSSkins/New Skin")]
    public class SOSkin : ScriptableObject
	{
        #region INSPECTOR
        [SerializeField]
        private Color[] arrayColorNodes;

		[SerializeField]
		private int precio;
        #endregion
		public int _precio{
		  get {
				return precio;
			
			}
		}
        /// <summary>
        /// Returns the array itself, so callers can change its elements.
        /// </summary>
        public Color[] _arrayColorNodes
        {
            get
            {
                return arrayColorNodes;
            }
        }
    }
}
