using UnityEngine;

namespace NSDebug
{
    public enum debugSections
    {
        section1,
        section2
    }

    // imprime los mensajes de depuracion de las secciones que se activan desde el inspector
    public abstract class clsDebug : MonoBehaviour
    {
        [SerializeField]
        private bool debugSection1;
        [SerializeField]
        private bool debugSection2;

        protected void mtdPrint(debugSections argSection, string argText)
        {
            if ((argSection == debugSections.section1 && debugSection1) || (argSection == debugSections.section2 && debugSection2))
            {
                Debug.Log(argText);
            }
        }
    }
}
