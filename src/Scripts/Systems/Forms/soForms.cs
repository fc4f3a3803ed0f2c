/*
 * Asset type, creatable from the Create menu, holding a price and two sprite arrays, all exposed
 * read-only.
 */
using UnityEngine;

namespace NSForms
{
    [CreateAssetMenu]
    public class soForms : ScriptableObject
    {

        [SerializeField]
        private Sprite[] arrayFomrsNodos;
        [SerializeField]
        private Sprite[] arrayFomrsBrillo;

        [SerializeField]
        private int precio;
        public int _precio { get => precio; }

        public Sprite[] _arrayFormsNodes { get => arrayFomrsNodos; }

        public Sprite[] _arrayFormsBrillo { get => arrayFomrsBrillo; }

    }
}
