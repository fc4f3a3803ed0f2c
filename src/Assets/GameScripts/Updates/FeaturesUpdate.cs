/*
 * Singleton for four paid upgrades: join speed, gain time, gain score and begin level. Each
 * upgrade has a serialized table of levels, holding a value and the price to reach that level,
 * plus a current index saved in PlayerPrefs. The Real getters return the current value. The plain
 * getters preview the next level's value. The PriceUpdate getters return the next price, or 9999
 * once the upgrade is maxed. Awake loads the indices, dims maxed buttons and fills the price
 * labels. The Update methods spend coins from the player profile, save the new index and report
 * the result through a callback.
 */
using NSPlayerProfile;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using NSSingleton;

namespace NSFeaturesUpdates
{
    public class FeaturesUpdate : AbstractSingleton<FeaturesUpdate>
    {

        /// <summary>
        /// Indexes into the matching tables, saved under the same names as PlayerPrefs keys. Each
        /// must stay below its table's length, because the Real getters index the table without a
        /// check.
        /// </summary>
        private int joinSpeedIndexLevel;
        private int gainTimeIndexLevel;
        private int gainScoreIndexLevel;
        private int beginLevelIndexLevel;


        /// <summary>
        /// Tables ordered by level: entry 0 is the starting value. A purchase reads the price of
        /// entry index+1, so entry 0's price is never used here.
        /// </summary>
        [SerializeField]
        private JoinSpeedLevelDefinition[] arrayJoinSpeedLevelDefinition;
        [SerializeField]
        private GainTimeLevelDefinition[] arrayGainTimeLevelDefinition;
        [SerializeField]
        private GainScoreLevelDefinition[] arrayGainScoreLevelDefinition;
        [SerializeField]
        private BeginLevelLevelDefinition[] arrayBeginLevelLevelDefinition;


        /// <summary>
        /// Callback from the latest purchase call. It is invoked with true after a purchase and
        /// false when coins fall short; null is allowed and skipped.
        /// </summary>
        private Action<Boolean> DelegateConfirmUpdateProcess;

        /// <summary>
        /// One group per upgrade. When its upgrade reaches the last level, the group is set to half
        /// alpha and stops blocking raycasts, so its button gets no clicks. Nothing in this class
        /// turns it back on.
        /// </summary>
        [SerializeField]
        [Header("Canvas Group buttons")]
        [Space(10)]
        private CanvasGroup canvasGroupButtonJoinSpeed;
        [SerializeField]
        private CanvasGroup canvasGroupButtonGainTime;
        [SerializeField]
        private CanvasGroup canvasGroupButtonGainScore;
        [SerializeField]
        private CanvasGroup canvasGroupButtonBeginLevel;

        /// <summary>
        /// Labels in fixed order: 0 join speed, 1 gain time, 2 gain score, 3 begin level. At least
        /// four entries are needed.
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI[] PreciosDeLasMejoras;

        /// <summary>
        /// When set, Awake wipes every PlayerPrefs key, not only the upgrade levels, so all four
        /// indices load as 0.
        /// </summary>
        [SerializeField]
        private bool borrarDatos;


        private clsPlayerProfile playerProfile;
        /// <summary>
        /// Reads and writes coins straight on the player profile. It must not be used before Awake
        /// has found the profile.
        /// </summary>
        public int __money
        {
            get
            {
                return playerProfile._coins;
            }
            set
            {
                playerProfile._coins = value;
            }
        }

        /// <summary>
        /// Devuelve el valor de join speed que sigue para el upgrade sin actualizarse
        /// </summary>
        public float _joinSpeed
        {
            get
            {
                // Shop preview with a fallback at the end. With 3 entries, index 0 returns entry
                // 1, while index 2 fails 3 < 3 and returns entry 2 itself. The three other preview
                // getters follow the same rule.
                if ((joinSpeedIndexLevel + 1) < arrayJoinSpeedLevelDefinition.Length)
                {
                    return arrayJoinSpeedLevelDefinition[joinSpeedIndexLevel+1]._joinSpeed;
                }
                else
                {
                    return arrayJoinSpeedLevelDefinition[joinSpeedIndexLevel]._joinSpeed;
                }
            }
        }

        /// <summary>
        /// Devuelve el valor de join speed actual actualizado
        /// </summary>
        public float _joinSpeedReal
        {
            get
            {
                return arrayJoinSpeedLevelDefinition[joinSpeedIndexLevel]._joinSpeed;
            }
        }

        /// <summary>
        /// Devuelve el valor de gain time que sigue para el upgrade sin actualizarse
        /// </summary>
        public float _gainTime
        {
            get
            {
                if ((gainTimeIndexLevel + 1) < arrayGainTimeLevelDefinition.Length)
                {
                    return arrayGainTimeLevelDefinition[gainTimeIndexLevel + 1]._gainTime;
                }
                else
                {
                    return arrayGainTimeLevelDefinition[gainTimeIndexLevel]._gainTime;
                }
            }
        }

        /// <summary>
        /// Devuelve el valor de gain time actual actualizado
        /// </summary>
        public float _gainTimeReal
        {
            get
            {
                // Read by the time-trial manager on every scoring join as extra seconds on top of
                // the fixed 0.75.
                return arrayGainTimeLevelDefinition[gainTimeIndexLevel]._gainTime;
            }
        }

        /// <summary>
        /// Devuelve el valor de gain score que sigue para el upgrade sin actualizarse
        /// </summary>
        public int _gainScore
        {
            get
            {
                if ((gainScoreIndexLevel + 1) < arrayGainScoreLevelDefinition.Length)
                {
                    return arrayGainScoreLevelDefinition[gainScoreIndexLevel + 1]._gainScore;
                }
                else
                {
                    return arrayGainScoreLevelDefinition[gainScoreIndexLevel]._gainScore;
                }
            }
        }

        /// <summary>
        /// Devuelve el valor de gain score actual actualizado
        /// </summary>
        public int _gainScoreReal
        {
            get
            {
                return arrayGainScoreLevelDefinition[gainScoreIndexLevel]._gainScore;
            }
        }

        /// <summary>
        /// Devuelve el valor de begin level que sigue para el upgrade sin actualizarse
        /// </summary>
        public int _beginLevel
        {
            get
            {
                if ((beginLevelIndexLevel + 1) < arrayBeginLevelLevelDefinition.Length)
                {
                    return arrayBeginLevelLevelDefinition[beginLevelIndexLevel + 1]._beginLevel;
                }
                else
                {
                    return arrayBeginLevelLevelDefinition[beginLevelIndexLevel]._beginLevel;
                }
            }
        }

        /// <summary>
        /// Devuelve el valor de begin level actual actualizado
        /// </summary>
        public int _beginLevelReal
        {
            get
            {
                // Read by the time-trial manager as the offset added to the time-trial level index
                // when loading and reporting a level.
                return arrayBeginLevelLevelDefinition[beginLevelIndexLevel]._beginLevel;
            }
        }

        /// <summary>
        /// Devuelve el precio del siguiente upgrade de beginLevel, en caso de no haber nada superior devuelve 9999
        /// </summary>
        public int _beginLevelPriceUpdate
        {
            get
            {
                // With 3 entries and index 2, the test 3 < 3 fails and 9999 is returned; that is
                // also the number the label shows for a maxed upgrade.
                if ((beginLevelIndexLevel + 1) < arrayBeginLevelLevelDefinition.Length)
                {
                    return arrayBeginLevelLevelDefinition[beginLevelIndexLevel + 1]._priceUpdate;
                }
                else
                {
                    return 9999;
                }
            }
        }

        /// <summary>
        /// Devuelve el precio del siguiente upgrade del gainScore, en caso de no haber nada superior devuelve 9999
        /// </summary>
        public int _gainScorePriceUpdate
        {
            get
            {
                if ((gainScoreIndexLevel + 1) < arrayGainScoreLevelDefinition.Length)
                {
                    return arrayGainScoreLevelDefinition[gainScoreIndexLevel + 1]._priceUpdate;
                }
                else
                {
                    return 9999;
                }
            }
        }

        /// <summary>
        /// Devuelve el precio del siguiente upgrade del gainTime, en caso de no haber nada superior devuelve 9999
        /// </summary>
        public int _gainTimePriceUpdate
        {
            get
            {
                if ((gainTimeIndexLevel + 1) < arrayGainTimeLevelDefinition.Length)
                {
                    return arrayGainTimeLevelDefinition[gainTimeIndexLevel + 1]._priceUpdate;
                }
                else
                {
                    return 9999;
                }
            }
        }

        /// <summary>
        /// Devuelve el precio del siguiente upgrade del joinSpeed, en caso de no haber nada superior devuelve 9999
        /// </summary>
        public int _joinSpeedPriceUpdate
        {
            get
            {
                if ((joinSpeedIndexLevel + 1) < arrayJoinSpeedLevelDefinition.Length)
                {
                    return arrayJoinSpeedLevelDefinition[joinSpeedIndexLevel + 1]._priceUpdate;
                }
                else
                {
                    return 9999;
                }
            }
        }
        

        /// <summary>
        /// Order: optional wipe first, then load indices and refresh buttons and labels, then find
        /// the player profile. Loading needs only the serialized tables and UI references, not the
        /// profile.
        /// </summary>
        void Awake()
        {
            //En caso de querer necesitar borrar los datos
            if (borrarDatos)
            {
                PlayerPrefs.DeleteAll();
            }

            LoadLevelIndexOfFeatures();

            playerProfile = GameObject.FindWithTag("playerProfile").GetComponent<clsPlayerProfile>();
        }

        void LoadLevelIndexOfFeatures()
        {
            joinSpeedIndexLevel = PlayerPrefs.GetInt("joinSpeedIndexLevel",0);

            // At the last entry there is nothing left to buy, so the button is dimmed and blocked.
            // The same check repeats for each feature below.
            if ((joinSpeedIndexLevel + 1) >= arrayJoinSpeedLevelDefinition.Length)
            {
                canvasGroupButtonJoinSpeed.blocksRaycasts = false;
                canvasGroupButtonJoinSpeed.alpha = 0.5f;
            }

            gainTimeIndexLevel = PlayerPrefs.GetInt("gainTimeIndexLevel",0);

            if ((gainTimeIndexLevel + 1) >= arrayGainTimeLevelDefinition.Length)
            {
                canvasGroupButtonGainTime.blocksRaycasts = false;
                canvasGroupButtonGainTime.alpha = 0.5f;
            }

            gainScoreIndexLevel = PlayerPrefs.GetInt("gainScoreIndexLevel",0);

            if ((gainScoreIndexLevel + 1) >= arrayGainScoreLevelDefinition.Length)
            {
                canvasGroupButtonGainScore.blocksRaycasts = false;
                canvasGroupButtonGainScore.alpha = 0.5f;
            }

            beginLevelIndexLevel = PlayerPrefs.GetInt("beginLevelIndexLevel",0);

            if ((beginLevelIndexLevel + 1) >= arrayBeginLevelLevelDefinition.Length)
            {
                canvasGroupButtonBeginLevel.blocksRaycasts = false;
                canvasGroupButtonBeginLevel.alpha = 0.5f;
            }

            // Filled only after all four indices are loaded, so each label matches its saved
            // level.
            PreciosDeLasMejoras[0].text = _joinSpeedPriceUpdate.ToString();
            PreciosDeLasMejoras[1].text = _gainTimePriceUpdate.ToString();
            PreciosDeLasMejoras[2].text = _gainScorePriceUpdate.ToString();
            PreciosDeLasMejoras[3].text = _beginLevelPriceUpdate.ToString();
        }

        /// <summary>
        /// Buys the next join-speed level. If coins cover the price of entry index+1, it deducts
        /// the price, advances and saves the index, reports true, refreshes label 0 and dims the
        /// button at the last level. For example, 100 coins against a price of 100 passes and
        /// leaves 0. Otherwise it reports false and changes nothing. It must not be called at the
        /// last level, where entry index+1 does not exist; the blocked button keeps the UI from
        /// doing so.
        /// </summary>
        public void UpdateJoinSpeedIndexLevel (Action<Boolean> argDelegateConfirmUpdateProcess = null)
        {
            DelegateConfirmUpdateProcess = argDelegateConfirmUpdateProcess;

            if (__money >= arrayJoinSpeedLevelDefinition[joinSpeedIndexLevel + 1]._priceUpdate)
            {
                __money -= arrayJoinSpeedLevelDefinition[joinSpeedIndexLevel + 1]._priceUpdate;
                joinSpeedIndexLevel++;

                // Saved at once, so LoadLevelIndexOfFeatures reads the new level back on the next
                // run.
                PlayerPrefs.SetInt("joinSpeedIndexLevel", joinSpeedIndexLevel);

                // The callback runs before the label and button are refreshed.
                DelegateConfirmUpdateProcess?.Invoke(true);

                PreciosDeLasMejoras[0].text = _joinSpeedPriceUpdate.ToString();

                if ((joinSpeedIndexLevel + 1) >= arrayJoinSpeedLevelDefinition.Length)
                {
                    canvasGroupButtonJoinSpeed.blocksRaycasts = false;
                    canvasGroupButtonJoinSpeed.alpha = 0.5f;
                }
            }
            else
            {
                DelegateConfirmUpdateProcess?.Invoke(false);
            }
        }

        /// <summary>
        /// Same flow as UpdateJoinSpeedIndexLevel, on the gain-time table, label 1 and its button.
        /// </summary>
        public void UpdateGainTimeIndexLevel(Action<Boolean> argDelegateConfirmUpdateProcess = null)
        {
            DelegateConfirmUpdateProcess = argDelegateConfirmUpdateProcess;

            if (__money >= arrayGainTimeLevelDefinition[gainTimeIndexLevel + 1]._priceUpdate)
            {
                __money -= arrayGainTimeLevelDefinition[gainTimeIndexLevel + 1]._priceUpdate;
                gainTimeIndexLevel++;

                PlayerPrefs.SetInt("gainTimeIndexLevel", gainTimeIndexLevel);

                DelegateConfirmUpdateProcess?.Invoke(true);

                PreciosDeLasMejoras[1].text = _gainTimePriceUpdate.ToString();

                if ((gainTimeIndexLevel + 1) >= arrayGainTimeLevelDefinition.Length)
                {
                    canvasGroupButtonGainTime.blocksRaycasts = false;
                    canvasGroupButtonGainTime.alpha = 0.5f;
                }
            }
            else
            {
                DelegateConfirmUpdateProcess?.Invoke(false);
            }
        }

        /// <summary>
        /// Same flow as UpdateJoinSpeedIndexLevel, on the gain-score table, label 2 and its button.
        /// </summary>
        public void UpdateGainScoreIndexLevel(Action<Boolean> argDelegateConfirmUpdateProcess = null)
        {
            DelegateConfirmUpdateProcess = argDelegateConfirmUpdateProcess;

            if (__money >= arrayGainScoreLevelDefinition[gainScoreIndexLevel + 1]._priceUpdate)
            {
                __money -= arrayGainScoreLevelDefinition[gainScoreIndexLevel + 1]._priceUpdate;
                gainScoreIndexLevel++;

                PlayerPrefs.SetInt("gainScoreIndexLevel", gainScoreIndexLevel);

                DelegateConfirmUpdateProcess?.Invoke(true);

                PreciosDeLasMejoras[2].text = _gainScorePriceUpdate.ToString();

                if ((gainScoreIndexLevel + 1) >= arrayGainScoreLevelDefinition.Length)
                {
                    canvasGroupButtonGainScore.blocksRaycasts = false;
                    canvasGroupButtonGainScore.alpha = 0.5f;
                }
            }
            else
            {
                DelegateConfirmUpdateProcess?.Invoke(false);
            }
        }

        /// <summary>
        /// Same flow as UpdateJoinSpeedIndexLevel, on the begin-level table, label 3 and its
        /// button.
        /// </summary>
        public void UpdateBeginLevelIndexLevel(Action<Boolean> argDelegateConfirmUpdateProcess = null)
        {
            DelegateConfirmUpdateProcess = argDelegateConfirmUpdateProcess;

            if (__money >= arrayBeginLevelLevelDefinition[beginLevelIndexLevel + 1]._priceUpdate)
            {
                __money -= arrayBeginLevelLevelDefinition[beginLevelIndexLevel + 1]._priceUpdate;
                beginLevelIndexLevel++;

                PlayerPrefs.SetInt("beginLevelIndexLevel", beginLevelIndexLevel);

                DelegateConfirmUpdateProcess?.Invoke(true);

                PreciosDeLasMejoras[3].text = _beginLevelPriceUpdate.ToString();

                if ((beginLevelIndexLevel + 1) >= arrayBeginLevelLevelDefinition.Length)
                {
                    canvasGroupButtonBeginLevel.blocksRaycasts = false;
                    canvasGroupButtonBeginLevel.alpha = 0.5f;
                }
            }
            else
            {
                DelegateConfirmUpdateProcess?.Invoke(false);
            }
        }
    }

    /// <summary>
    /// Serializable so the table rows are filled in the Inspector; code can only read them.
    /// </summary>
    [Serializable]
    public class JoinSpeedLevelDefinition
    {
        [SerializeField]
        private float joinSpeed;
        [SerializeField]
        private int priceUpdate;

        public float _joinSpeed
        {
            get
            {
                return joinSpeed;
            }
        }
        public int _priceUpdate
        {
            get
            {
                return priceUpdate;
            }
        }
    }

    /// <summary>
    /// Gain-time row: the seconds added per scoring join at this level and the price to reach it.
    /// </summary>
    [Serializable]
    public class GainTimeLevelDefinition
    {
        [SerializeField]
        private float gainTime;
        [SerializeField]
        private int priceUpdate;

        public float _gainTime
        {
            get
            {
                return gainTime;
            }
        }
        public int _priceUpdate
        {
            get
            {
                return priceUpdate;
            }
        }
    }

    /// <summary>
    /// Gain-score row: an integer value and the price to reach this level.
    /// </summary>
    [Serializable]
    public class GainScoreLevelDefinition
    {
        [SerializeField]
        private int gainScore;
        [SerializeField]
        private int priceUpdate;

        public int _gainScore
        {
            get
            {
                return gainScore;
            }
        }
        public int _priceUpdate
        {
            get
            {
                return priceUpdate;
            }
        }
    }

    /// <summary>
    /// Begin-level row: the offset added to the time-trial level index and the price to reach this
    /// level.
    /// </summary>
    [Serializable]
    public class BeginLevelLevelDefinition
    {
        [SerializeField]
        private int beginLevel;
        [SerializeField]
        private int priceUpdate;

        public int _beginLevel
        {
            get
            {
                return beginLevel;
            }
        }
        public int _priceUpdate
        {
            get
            {
                return priceUpdate;
            }
        }
    }


}
