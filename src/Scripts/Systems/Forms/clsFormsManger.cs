/*
 * Holds the selectable form assets and exposes the chosen one through an index stored in
 * PlayerPrefs.
 */
using UnityEngine;

namespace NSForms
{
    public class clsFormsManger : MonoBehaviour
    {
        [SerializeField]
        private soForms[] arraySOForms;
        [SerializeField]
        private int indexSOFormsSelected;

        public int _indexSOFormsSelected
        {
            // Reads "indexSOFormSelected" when it exists, and otherwise the differently cased
            // "indexSoFormSelected" with 0 as the default. The setter writes only the first key.
            get => PlayerPrefs.HasKey("indexSOFormSelected") ? PlayerPrefs.GetInt("indexSOFormSelected") : PlayerPrefs.GetInt("indexSoFormSelected", 0);
            set => PlayerPrefs.SetInt("indexSOFormSelected", value);
        }
        public soForms[] _arraySOForms { get => arraySOForms; }
        /// <summary>
        /// Throws if the stored index is past the end of the array.
        /// </summary>
        public soForms _SOFormsActual { get => arraySOForms[_indexSOFormsSelected]; }

        public soForms retornarLaFormConId(int id)
        {
            return arraySOForms[id];
        }
        void Start()
        {
            Debug.Log("index de la pagina actual" + PlayerPrefs.GetInt("indexSOFormSelected"));
        }
    }
}
