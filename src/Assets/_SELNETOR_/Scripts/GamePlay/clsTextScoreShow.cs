using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace NSGamePlay
{
    // texto con lo que el usuario gana en cada union, se destruye solo

    public class clsTextScoreShow : MonoBehaviour
    {
        [SerializeField] float timeShow = 1f;

        private void Start()
        {
            StartCoroutine(CouDestroyTextScoreShow());
        }

        public void mtdSetTextScoreShow(string argTextScoreShow)
        {
            GetComponent<Text>().text = argTextScoreShow;
        }

        IEnumerator CouDestroyTextScoreShow()
        {
            yield return new WaitForSeconds(timeShow);

            Destroy(gameObject);
        }
    }
}
