/*
 * Rebuilds the skin list each time this object is enabled: it clears the old entries, then makes
 * one prefab entry per skin in the manager's array.
 */
using UnityEngine;

namespace NSSkins
{
    public class SkinsUI : MonoBehaviour
	{
        #region INSPECTOR
        [SerializeField]
        private SkinsManager refSkinsManager;
        [SerializeField]
        private Transform transformParentListSkins;
        [SerializeField]
        private GameObject prefabSkinUI;
        #endregion

        private void OnEnable()
        {
            CreateSkinsList();
        }
         


        private void CreateSkinsList()
        {
            while (transformParentListSkins.childCount > 0)
            {
                // DestroyImmediate removes the child at once, so childCount goes down each pass.
                // With Destroy, the loop would never end within the frame.
                DestroyImmediate(transformParentListSkins.GetChild(0).gameObject);
            }

            foreach (SOSkin _SOSkin in refSkinsManager._arraySOSkins)
            {
                Instantiate(prefabSkinUI, transformParentListSkins);
            }
        }
    }
}
