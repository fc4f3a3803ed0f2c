/*
 * Base for the per-mode canvases: it holds the player profile and game manager references, drives
 * the home, reload-table and return-last-play buttons, and resets the combo score. Subclasses
 * supply the score easing and score adding, and both work on scoreComboTextAnimation, the shown
 * value that moves toward the profile's score. It can also send the last table's seed, together
 * with the adventure level index, to a server with a GET request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.UI;
using NSPlayerProfile;
using NSGamePlay;
using NSGameDificult;
using NSUtilities;
using System.Collections;

namespace NSCanvasManager
{
    public abstract class clsAbstractCanvasManager : clsAbstractFindObject
    {
        [SerializeField] protected GameObject refTextScore;
        /// <summary>
        /// Displayed combo value, eased toward the real score by the subclasses and shown rounded.
        /// </summary>
        protected float scoreComboTextAnimation;

        //referencias a los botones de la ui
        [SerializeField] GameObject refButtonReturnLastPlay;

        [SerializeField] GameObject refButtonResetGame;

        [SerializeField] protected clsPlayerProfile refPlayerProfile;

        [SerializeField] protected clsAbstractGameManager refGameManager;

        private string ramdomStateJSON = string.Empty;

        private void Awake()
        {
            // Found by tag in Awake, so the scene needs an object tagged playerProfile that
            // carries this component.
            refPlayerProfile = GameObject.FindGameObjectWithTag("playerProfile").GetComponent<clsPlayerProfile>();
        }

        public void mtdButtonHomeActive(bool argActive)
        {
            refButtonResetGame.SetActive(argActive);
        }

        public void mtdButtonReturnLastPlayActive(bool argActive)
        {
            refButtonReturnLastPlay.SetActive(argActive);
        }

        public void mtdSetTextCountReturnLastPlay()
        {
            // Reads the remaining return count from the game manager and writes it into the child
            // named textReturnCount.
            refButtonReturnLastPlay.transform.Find("textReturnCount").GetComponent<Text>().text = refGameManager._countReloadLastPlay.ToString();
        }

        public void OnButtonHome()
        {
            SceneManager.LoadScene("home");
        }
        
        public void OnButtonRealoadTable()
        {
            refGameManager.mtdReloadTable();
        }

        public void OnButtonReturnLastPlay()
        {
            refGameManager.mtdReturnLastPlay();
        }

        public void mtdEnableButtonReloadLastPlay()
        {
            // The button is shown only when the game manager reports that a last play is
            // available.
            mtdButtonReturnLastPlayActive(refGameManager.mtdGetLastPlayAvaible());
        }

        public void mtdSetTextSeedRamdom(string argJSONState)
        {
            ramdomStateJSON = argJSONState;
        }

        private void mtdSaveRamdomSeed()
        {
            StartCoroutine(CouSaveSeedRamdomOnServer());
        }

        IEnumerator CouSaveSeedRamdomOnServer()
        {
            string tempSeedJSON;
            
            // The seed comes from the object tagged levelsManager and is turned into JSON with
            // JsonUtility.
            tempSeedJSON = JsonUtility.ToJson(mtdFindTagComponent<clsLevelsManager>("levelsManager")._seedLastTable);

            // The level index is appended directly after the JSON text in the query string.
            UnityWebRequest tempRequest = UnityWebRequest.Get("http://www.games.example/oneDot/register.php?ramdomSeed=" + tempSeedJSON + refPlayerProfile._levelIndexModeAventure);

            yield return tempRequest.Send();

            if (tempRequest.isNetworkError)
            {
                print("error : " + tempRequest.error);
            }
            else
            {
                print("RamdomSeedSaved");
            }

            StopCoroutine(CouSaveSeedRamdomOnServer());
        }

        public void mtdResetScore()
        {
            // Unity's bool test on an Object is false both for null and for a destroyed object, so
            // the profile is looked up again in either case.
            if(!refPlayerProfile)
            {
                refPlayerProfile = GameObject.FindGameObjectWithTag("playerProfile").GetComponent<clsPlayerProfile>();
            }
            refPlayerProfile._scoreComboModeTimeTrial = 0;
            scoreComboTextAnimation = 0;
            // Zeroing both the stored and the displayed value makes the text show COMBO 0 at once
            // instead of easing down.
            refTextScore.GetComponent<Text>().text = "COMBO \n" + scoreComboTextAnimation;
        }

        protected void ButtonReturnLastPlayIsInteractuable()
        {
            // Interactable only with at least one return left and no object tagged JoinLine in the
            // scene.
            refButtonReturnLastPlay.GetComponent<Button>().interactable = refGameManager._countReloadLastPlay > 0 && (GameObject.FindGameObjectWithTag("JoinLine") == null);
        }

        protected abstract void mtdAnimationScore();

        public abstract void mtdAddScore(int argScore, bool argAnimation);

    }
}
