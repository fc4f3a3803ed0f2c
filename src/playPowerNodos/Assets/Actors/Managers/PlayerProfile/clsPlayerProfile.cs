/*
 * Keeps the player's scores, level indices and coins, and survives scene loads. Coins are read and
 * written straight through PlayerPrefs under "Coins", so every change is stored at once. The best
 * time-trial combo score is loaded in Awake and saved again whenever the _scoreComboModeTimeTrial
 * setter raises it.
 */
using UnityEngine;

namespace NSPlayerProfile
{
    public class clsPlayerProfile : MonoBehaviour
    {

        private int coins;
        public float scoreComboModeAventure;

        /// <summary>
        /// Writing these public fields directly skips the max-tracking in the
        /// _scoreComboModeTimeTrial setter. Only the setter updates and saves
        /// scoreComboModeTimeTrialMax.
        /// </summary>
        public float scoreComboModeTimeTrial;
        public float scoreComboModeTimeTrialMax;
        public int levelIndexModeAventure;
        public int levelIndexModeTimeTrial;
        public int coinsPaidModeTimeTrial;


        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            // Loads the stored best score, or 0 on first run.
            scoreComboModeTimeTrialMax = PlayerPrefs.GetFloat("scoreComboModeTimeTrialMax",0);
        }
        /// <summary>
        /// Deducts only when the balance stays at zero or above. With 50 coins, paying 30 leaves 20
        /// and returns true; paying 60 changes nothing and returns false.
        /// </summary>
        public bool mtdPayCoins(int argCoinsToPay)
        {
                if ((_coins - argCoinsToPay) >= 0)
                {

                    _coins -= argCoinsToPay;
                    return true;

                } else
                {
                    return false;
                }

        }

        public void mtdAddCoins(int argCoins)
        {
            // Adds to the balance through _coins, so the new total is written to PlayerPrefs right
            // away.
            _coins += argCoins;
            print("coins add "+ argCoins);
        }


        /// <summary>
        /// Both branches return the stored value, or 0 when the key is absent.
        /// </summary>
        public int _coins {
            get {
                if (PlayerPrefs.HasKey("Coins"))
                {
                    return PlayerPrefs.GetInt("Coins");
                }
                else {

                    return PlayerPrefs.GetInt("Coins",0);
                }
            }
            set {
                PlayerPrefs.SetInt("Coins", value);
            }
        }

        public float _scoreComboModeAventure {
            get {
                return scoreComboModeAventure;
            }
            set {
                scoreComboModeAventure = value;
            }
        }
        public float _scoreComboModeTimeTrial {
            get {
                return scoreComboModeTimeTrial;
            }
            set {
                scoreComboModeTimeTrial = value;
                // The max only ever goes up. With a max of 12, setting 15 stores 15; setting 10
                // afterwards leaves the max at 15.
                if(scoreComboModeTimeTrial> scoreComboModeTimeTrialMax)
                {
                    scoreComboModeTimeTrialMax = scoreComboModeTimeTrial;
                    PlayerPrefs.SetFloat("scoreComboModeTimeTrialMax", scoreComboModeTimeTrialMax);
                }
            }
        }


        /// <summary>
        /// Read-only; it changes only through the _scoreComboModeTimeTrial setter.
        /// </summary>
        public float _scoreComboModeTimeTrialMax {
            get {
                return scoreComboModeTimeTrialMax;
              
            }
        }
        public int _levelIndexModeAventure
        {
            get
            {
                return levelIndexModeAventure;
            }
            set
            {
                levelIndexModeAventure = value;
            }
        }
        public int _levelIndexModeTimeTrial {
            get {
                return levelIndexModeTimeTrial;
            }
            set {
                levelIndexModeTimeTrial = value;
            }
        }
        public int _coinsPaidModeTimeTrial {
            get {
                return coinsPaidModeTimeTrial;
            }
            set {
                coinsPaidModeTimeTrial = value;
            }
        }


       





    }
}
