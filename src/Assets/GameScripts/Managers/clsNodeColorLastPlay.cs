/*
 * Holds one position captured by mtdInit, read back through _position by the last-play undo.
 */
using UnityEngine;

namespace NSGamePlay
{
    public class clsNodeColorLastPlay : ScriptableObject
    {
        Vector2 position;

        public void mtdInit(Vector2 argPosition)
        {
            position = argPosition;
        }

        public Vector2 _position
        {
            get
            {
                return position;
            }
        }
    }
}
