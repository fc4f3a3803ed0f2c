/*
 * Timed coin reward that keeps a step index and the date of the last claim in PlayerPrefs.
 * tiempoEntreRecompensa[i] is the number of hours to wait for step i, and recompensaEnMonedas[i]
 * is the coin amount paid. On Start it makes sure the index key exists, then either stamps the
 * date on first run or checks whether to show the reward panel. Claiming adds coins to the player
 * profile, restarts the clock and moves to the next step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using NSPlayerProfile;
namespace NSReward
{
    public class clsReward : MonoBehaviour
    {
       DateTime tiempoGuardado;
       TimeSpan TiempoTranscurrido;
        [SerializeField]
        GameObject LetreroReward;
        public int[] tiempoEntreRecompensa;
        public int[] recompensaEnMonedas;




        private void Start()
        {
            DontDestroyOnLoad(this);
            // Runs before Init_Recompensa so the index key exists before the check reads it.
            init_IdDeRecompensa();
            Init_Recompensa();
        }

        void Update()
        {

        }

        private void Init_Recompensa()
        {
            if (PlayerPrefs.HasKey("FechaUltimaRecompensa"))
            {
                VerificarSiActivaElPanelRecompensa();
            } else
            {
                // On first run only the date is stamped, so no panel appears until the next check.
                PlayerPrefs.SetString("FechaUltimaRecompensa", DateTime.Now.ToString());
                Debug.Log("cree la fecha de ultimarecompensa");
            }
        }

        private void init_IdDeRecompensa()
        {
            if (!PlayerPrefs.HasKey("IdActualDeRecompensa"))
            {
                Debug.Log("id inicializado ");
                PlayerPrefs.SetInt("IdActualDeRecompensa",0);
            }
        }
        /// <summary>
        /// Moves to the next step. With a length of 3, index 2 becomes 3, not 0; the check later
        /// sees 3 ≥ 3 and resets the index to 0 and restarts the clock.
        /// </summary>
        private void guardarElIdDelaSiguienteRecompensa()
        {
            int tmp_sizeIdRecompensa = tiempoEntreRecompensa.Length;
            if (PlayerPrefs.GetInt("IdActualDeRecompensa") > tmp_sizeIdRecompensa - 1)
            {
                PlayerPrefs.SetInt("IdActualDeRecompensa", 0);
            } else
            {
                PlayerPrefs.SetInt("IdActualDeRecompensa", PlayerPrefs.GetInt("IdActualDeRecompensa")+1);
            }
            
        }


    

        public void VerificarSiActivaElPanelRecompensa()
        {
            // The date was saved with DateTime.ToString, and Convert.ToDateTime reads it back;
            // both use the current culture's format.
            tiempoGuardado = Convert.ToDateTime(PlayerPrefs.GetString("FechaUltimaRecompensa"));
            Debug.Log("tiempo guardado"+ tiempoGuardado.ToString());
            TiempoTranscurrido = DateTime.Now - tiempoGuardado;
            Debug.Log( "en horas " + TiempoTranscurrido.Hours + " en dias" + TiempoTranscurrido.Days );

            // A gap of 24 hours or more resets the index to 0 and restarts the clock without
            // showing a panel. For example, 26 hours gives Days 1.
            if (TiempoTranscurrido.Days == 0)
            {
                if (tiempoEntreRecompensa.Length <= PlayerPrefs.GetInt("IdActualDeRecompensa"))
                {
                    PlayerPrefs.SetInt("IdActualDeRecompensa", 0);
                    PlayerPrefs.SetString("FechaUltimaRecompensa", DateTime.Now.ToString());

                }

                // Hours is only the hour part, but Days is 0 here, so it equals the total hours.
                // With 5 hours gone, index 1 and waits {0,3,6}, 5 ≥ 3, so the panel shows
                // recompensaEnMonedas[1].
                if (TiempoTranscurrido.Hours >= tiempoEntreRecompensa[PlayerPrefs.GetInt("IdActualDeRecompensa")])
                {
                   // The panel goes under the object tagged "canvas" and shows the coin amount for
                   // the current index.
                   GameObject refLetreroRewardTmp= Instantiate(LetreroReward, GameObject.FindGameObjectWithTag("canvas").transform);
                    refLetreroRewardTmp.transform.GetComponent<clsPanelReward>().valorARelamar.text = recompensaEnMonedas[PlayerPrefs.GetInt("IdActualDeRecompensa")]+"";
                }

            } else
            {
                PlayerPrefs.SetInt("IdActualDeRecompensa",0);
                PlayerPrefs.SetString("FechaUltimaRecompensa", DateTime.Now.ToString());
            }
            

            print("hay una varaiable de tiempo creado");
            print(tiempoGuardado.ToString());
        }

        public void ReclamarRecompensa()
        {
            // Reads the current index before it is advanced, so the coins paid match the step
            // shown on the panel.
            GameObject.FindGameObjectWithTag("playerProfile").GetComponent<clsPlayerProfile>()._coins = recompensaEnMonedas[PlayerPrefs.GetInt("IdActualDeRecompensa")] + GameObject.FindGameObjectWithTag("playerProfile").GetComponent<clsPlayerProfile>()._coins;
            // The date is reset before the index moves on, so the next step's wait counts from
            // this claim.
            PlayerPrefs.SetString("FechaUltimaRecompensa", DateTime.Now.ToString());
            guardarElIdDelaSiguienteRecompensa();
        }

    }


}
