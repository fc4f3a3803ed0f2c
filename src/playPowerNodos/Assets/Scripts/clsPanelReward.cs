/*
 * Panel whose claim button grants the current reward through the object tagged "Reward", then
 * removes itself.
 */
using NSPlayerProfile;
using NSReward;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class clsPanelReward : MonoBehaviour
{
    public  TextMeshProUGUI valorARelamar;
   
   public void ReclamarRecompensa()
   {
       GameObject.FindGameObjectWithTag("Reward").GetComponent<clsReward>().ReclamarRecompensa();
       // The string must match the method name exactly. The first loop pass destroys this object,
       // which also ends the coroutine.
       StartCoroutine("detruirPanel");
   }
   public IEnumerator detruirPanel()
   {
      
       while (true)
       {
           yield return new WaitForSeconds(0.5f);
           Destroy(gameObject);

       }
   }
    


}
