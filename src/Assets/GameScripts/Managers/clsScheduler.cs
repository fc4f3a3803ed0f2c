using System.Collections.Generic;
using UnityEngine;
using NSAnalyticsManager;

namespace NSGamePlay
{
    //junta los datos del fin de la partida y los envia como un solo evento
    public class clsScheduler : MonoBehaviour
    {
        private Dictionary<string, object> datosGameOver = new Dictionary<string, object>();

        public void MtdSetDatosGameOver(string argKey, object argValue)
        {
            datosGameOver[argKey] = argValue;
        }

        public void EnviarDatosGameOver()
        {
            FindObjectOfType<clsAnalyticsManager>().mtdSendEvent("GameOver", datosGameOver);

            datosGameOver = new Dictionary<string, object>();
        }
    }
}
