/*
 * Home menu controller. On wake it caps the frame rate at 30 and keeps the screen from sleeping.
 * Two buttons show and hide the no-ads panel, and the time-trial button loads the time-trial scene
 * after a short delay.
 */
using NSFeaturesUpdates;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

namespace NSHomeMenu
{
    public class clsCanvasManager : MonoBehaviour
    {
        //referencia a los gameobject
        [SerializeField]
        private GameObject refPanelNoAds;


        void Awake()
        {
            Application.targetFrameRate = 30;
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        public void OnButtonTimeTrial()
        {

            StartCoroutine(CouNextTransition());
           
        }

        #region Panels
        public void OnButtonNoAds()
        {
            refPanelNoAds.SetActive(true);
        }

        public void OnPanelNoAds()
        {
            refPanelNoAds.SetActive(false);
        }

        #endregion

        /// <summary>
        /// Coroutine, so the menu keeps running for 1.25 seconds before the scene switch.
        /// </summary>
        IEnumerator CouNextTransition()
        {
            yield return new WaitForSeconds(1.25f);

            SceneManager.LoadScene("gameModeTimeTrial");
        }
    }
}
