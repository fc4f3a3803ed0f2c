using System.Collections.Generic;
using UnityEngine;

namespace NSAnalyticsManager
{
    public class clsDataBaseList : ScriptableObject
    {
        [System.Serializable]
        public class clsDataBase
        {
            /// <summary>
            /// Each name becomes the file name of the saved events, with .txt appended.
            /// </summary>
            public string name;
            public TextAsset textAsset;
        }
        //Declare as many of these as you need
        public List<clsDataBase> dataBasesList = new List<clsDataBase>();
    }
}
