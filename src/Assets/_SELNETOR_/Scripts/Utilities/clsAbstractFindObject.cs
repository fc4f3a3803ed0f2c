using UnityEngine;

namespace NSUtilities
{
    public abstract class clsAbstractFindObject : MonoBehaviour
    {
        // devuelve el componente T del objeto activo que tiene el tag indicado
        protected T mtdFindTagComponent<T>(string argTag)
        {
            return GameObject.FindGameObjectWithTag(argTag).GetComponent<T>();
        }
    }
}
