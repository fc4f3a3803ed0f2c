/*
 * Holds the available skin assets and the index of the selected skin. The index is stored in
 * PlayerPrefs under "indexSOSkinSelected" and defaults to 0.
 */
using UnityEngine;

namespace NSSkins
{
    public class SkinsManager : MonoBehaviour
	{
		#region INSPECTOR
		[SerializeField]
        private SOSkin[] arraySOSkins;
        

        #endregion

   
        [SerializeField]
        public int _indexSOSkinSelected 
        {
            get
            {
                // Both branches return the stored index, or 0 when the key is absent.
                if (PlayerPrefs.HasKey("indexSOSkinSelected")){
                    return PlayerPrefs.GetInt("indexSOSkinSelected");
				} else {
					return PlayerPrefs.GetInt("indexSOSkinSelected", 0) ;
				}
            }
            set
            {
				PlayerPrefs.SetInt("indexSOSkinSelected", value);
			}
		}


		public SOSkin[] _arraySOSkins
        {
            get
            {
                return arraySOSkins;
            }
        }

		public SOSkin _SOSkinActual
		{
			get
			{
				// The stored index is used without a range check, so a value outside arraySOSkins
				// throws.
				return arraySOSkins[_indexSOSkinSelected];
			}
		}

  private void Start()
  {
    Debug.Log("index de la pagina actual"+PlayerPrefs.GetInt("indexSOSkinSelected"));

         
  }
   

    }


}
