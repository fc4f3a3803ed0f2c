/*
 * Shop screen for skins and forms. Start finds both managers by tag and shows the currently
 * selected sprites. The selection methods preview an item and set its label: "------" when it is
 * equipped, "swap" when it is owned, or its price with a coin icon. Index 0 is always treated as
 * owned, and other items count as owned once the key "Skin"+index or "Form"+index exists in
 * PlayerPrefs. The buy methods act on the last previewed index. They equip an owned item, or pay
 * with the FeaturesUpdate singleton's money and save ownership as 1.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using NSSkins;
using NSForms;
using NSFeaturesUpdates;
using NSSingleton;

namespace NSTienda
{
    public class clsTienda : MonoBehaviour
    {
   [SerializeField]
   UnityEngine.UI.Image Skinactual;
   [SerializeField]
   TextMeshProUGUI PrecioDeLaSkin;
   [SerializeField]
   GameObject imagenIconMoneySkin;
   [SerializeField]
   GameObject imagenIconMoneyForm;
   [SerializeField]
   UnityEngine.UI.Image FormActual;
   [SerializeField]
   TextMeshProUGUI PrecioForm;
   [SerializeField]
   GameObject PanelesMejoras;
   /// <summary>
   /// activarTienda switches between PanelesMejoras and the first two entries, so the array needs
   /// at least two.
   /// </summary>
   [SerializeField]
   GameObject[] PanelesTienda;
   [SerializeField]
   Sprite[] ImagenesSkins;
   [SerializeField]
   Sprite[] ImganesForms;

        /// <summary>
        /// Found by tag in Start; both tagged objects must exist when the shop starts.
        /// </summary>
        SkinsManager skinsManager;
        clsFormsManger FormsManger;




        /// <summary>
        /// Refers to the manager's own array. Prices are read at the same index used for
        /// ImagenesSkins, so the two must be in the same order.
        /// </summary>
        public SOSkin[] _arraySOSkins;
        /// <summary>
        /// Defaults to 0, so buying before any preview selects skin 0.
        /// </summary>
        int idSkingSeleccionada;
        int idFormSeleccinada;



        private void Start()
        {
            skinsManager = GameObject.FindGameObjectWithTag("SkinsManager").GetComponent<SkinsManager>();
            FormsManger = GameObject.FindGameObjectWithTag("FormsManager").GetComponent<clsFormsManger>();
            _arraySOSkins = skinsManager._arraySOSkins;
            // The sprite arrays are indexed by the managers' stored indices, so they must be in
            // the same order as the skins and forms.
            Skinactual.sprite = ImagenesSkins[skinsManager._indexSOSkinSelected];
            FormActual.sprite = ImganesForms[FormsManger._indexSOFormsSelected];
        }

        public void activarTienda()
        {
            if (PanelesMejoras.activeSelf)
            {
                PanelesMejoras.SetActive(false);
                PanelesTienda[0].SetActive(true);
                PanelesTienda[1].SetActive(true);
                Debug.Log("holaaa");
            } else
            {
                PanelesMejoras.SetActive(true);
                PanelesTienda[0].SetActive(false);
                PanelesTienda[1].SetActive(false);
                Debug.Log("holaaa2");
            }
        }
       

	/// <summary>
	/// Previews skin index. With skin 3 not owned, it shows _arraySOSkins[3]._precio and the coin
	/// icon. If skin 3 is owned but skin 1 is equipped, it shows "swap".
	/// </summary>
	public void mtdSkinSeleccionada(int index)
       {
            if (index != 0)
            {
                // Here the key only has to exist. ComprarSkin also requires its value to be 1
                // before it equips the skin.
                if (PlayerPrefs.HasKey("Skin"+index))
                {
                    Skinactual.sprite = ImagenesSkins[index];
                    if(skinsManager._indexSOSkinSelected == index)
                    {
                        PrecioDeLaSkin.text = "------";
                        imagenIconMoneySkin.SetActive(false);
                    } else
                    {
                        PrecioDeLaSkin.text = "swap";
                        imagenIconMoneySkin.SetActive(false);
                    }
                  
                    idSkingSeleccionada = index;
                }
                else
                {
                    
                    Skinactual.sprite = ImagenesSkins[index];
                    PrecioDeLaSkin.text = _arraySOSkins[index]._precio+"";
                    imagenIconMoneySkin.SetActive(true);
                    idSkingSeleccionada = index;
                }
                
            } else
            {
                
                // Skin 0 never shows a price; it only shows "------" or "swap".
                Skinactual.sprite = ImagenesSkins[index];
                if (skinsManager._indexSOSkinSelected == index)
                {
                    PrecioDeLaSkin.text = "------";
                    imagenIconMoneySkin.SetActive(false);
                }
                else
                {
                    PrecioDeLaSkin.text = "swap";
                    imagenIconMoneySkin.SetActive(false);
                }
                idSkingSeleccionada = index;
            }
           
       }
       
       /// <summary>
       /// Same flow as mtdSkinSeleccionada, except that a form's price comes from the forms manager
       /// by id.
       /// </summary>
       public void mtdFormSeleccionada(int index)
       {
            if (index != 0)
            {
                if (PlayerPrefs.HasKey("Form"+index))
                {
                    FormActual.sprite = ImganesForms[index];
                    
                    if (FormsManger._indexSOFormsSelected == index)
                    {
                        PrecioForm.text = "------";
                        imagenIconMoneyForm.SetActive(false);
                    }
                    else
                    {
                        PrecioForm.text = "swap";
                        imagenIconMoneyForm.SetActive(false);
                    }

                    idFormSeleccinada = index;
                } else
                {
                    FormActual.sprite = ImganesForms[index];
                    PrecioForm.text = FormsManger.retornarLaFormConId(index)._precio + "";
                    imagenIconMoneyForm.SetActive(true);
                    idFormSeleccinada = index;
                }
                
            } else
            {
                FormActual.sprite = ImganesForms[index];
                
                if (FormsManger._indexSOFormsSelected == index)
                {
                    PrecioForm.text = "------";
                    imagenIconMoneyForm.SetActive(false);
                }
                else
                {
                    PrecioForm.text = "swap";
                    imagenIconMoneyForm.SetActive(false);
                }

                idFormSeleccinada = index;
            }
       }

       /// <summary>
       /// Acts on idSkingSeleccionada, which the last mtdSkinSeleccionada call set.
       /// </summary>
       public void ComprarSkin()
       {
          

            if (idSkingSeleccionada != 0)
            {
                if (PlayerPrefs.HasKey("Skin"+idSkingSeleccionada))
                {
                    if(PlayerPrefs.GetInt("Skin"+idSkingSeleccionada) == 1)
                    {
                        skinsManager._indexSOSkinSelected = idSkingSeleccionada;
                        PrecioDeLaSkin.text = "------";
                        imagenIconMoneySkin.SetActive(false);


                    }
                } else
                {
                    // With 100 money and a price of 80, money drops to 20, the skin is equipped
                    // and "Skin"+id is saved as 1. With 50 money nothing changes and the label
                    // keeps the price.
                    if(AbstractSingleton<FeaturesUpdate>._instance.__money >= _arraySOSkins[idSkingSeleccionada]._precio)
                    {
                        AbstractSingleton<FeaturesUpdate>._instance.__money -= _arraySOSkins[idSkingSeleccionada]._precio;
                        skinsManager._indexSOSkinSelected = idSkingSeleccionada;
                        PrecioDeLaSkin.text = "------";
                        imagenIconMoneySkin.SetActive(false);
                        PlayerPrefs.SetInt("Skin" + idSkingSeleccionada, 1);
                    }

                    
                }
               
            } else
            {
                // Skin 0 is equipped with no payment or ownership key.
                PrecioDeLaSkin.text = "------";
                imagenIconMoneySkin.SetActive(false);
                skinsManager._indexSOSkinSelected = idSkingSeleccionada;
            }

       }
       /// <summary>
       /// Same as ComprarSkin for forms, using idFormSeleccinada and the forms manager.
       /// </summary>
       public void ComprarForm()
       {
            if (idFormSeleccinada != 0)
            {
                if (PlayerPrefs.HasKey("Form" + idFormSeleccinada))
                {
                    if (PlayerPrefs.GetInt("Form" + idFormSeleccinada) == 1)
                    {
                        FormsManger._indexSOFormsSelected = idFormSeleccinada;
                        PrecioForm.text = "------";
                        imagenIconMoneyForm.SetActive(false);


                    }
                }
                else
                {
                    // The form is looked up by id here and again when paying, so both lookups must
                    // return the same price.
                    if (AbstractSingleton<FeaturesUpdate>._instance.__money >= FormsManger.retornarLaFormConId(idFormSeleccinada)._precio)
                    {
                        AbstractSingleton<FeaturesUpdate>._instance.__money -= FormsManger.retornarLaFormConId(idFormSeleccinada)._precio;
                        FormsManger._indexSOFormsSelected = idFormSeleccinada;
                        imagenIconMoneyForm.SetActive(false);
                        PrecioForm.text = "------";
                        PlayerPrefs.SetInt("Form" + idFormSeleccinada, 1);
                    }
                    

                }
                
            }
            else
            {
                // Form 0 is equipped with no payment or ownership key.
                PrecioForm.text = "------";
                imagenIconMoneyForm.SetActive(false);
                FormsManger._indexSOFormsSelected = idFormSeleccinada;
            }

        }
    }
}
