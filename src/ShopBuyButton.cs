/*
 * A shop button that shows a fixed coin amount and icon. Once the purchase manager reports that
 * the store has finished initializing, it also shows the localized price for its product id. The
 * buy handlers play the "tic" sound and call the purchase manager's method for one fixed product.
 * The product bought depends on which handler the button is wired to, not on id_product.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using TMPro;

public class ShopBuyButton : MonoBehaviour
{
    [SerializeField]
    private int coins;
    [SerializeField]
    private Sprite mySprite;
    [SerializeField]
    private GameObject buttonImage;
    [SerializeField]
    private TextMeshProUGUI coinText;

    [SerializeField]
    private TextMeshProUGUI rateText;
    [SerializeField]
    private string id_product;


    /// <summary>
    /// True while the price has not yet been fetched. It is cleared after the first lookup, so the
    /// price is read only once.
    /// </summary>
    private bool prezzoAggiornato = true;

    // Start is called before the first frame update
    void Start()
    {
        // 65000 shows as "65,000".
        coinText.text = String.Format("{0:#,###0}", coins);
        buttonImage.GetComponent<Image>().sprite = mySprite;
    }

    // Update is called once per frame
    void Update()
    {
        // GetProductCheck turns true only in IapManager.OnInitialized, after the store controller
        // is set, so GetProductPrice is not called before the controller exists.
        if (prezzoAggiornato && GameObject.FindGameObjectWithTag("IapManager").GetComponent<IapManager>().GetProductCheck())
        {
            rateText.text = GameObject.FindGameObjectWithTag("IapManager").GetComponent<IapManager>().GetProductPrice(id_product);
            prezzoAggiornato = false;
        }
    }

    // Compra 1400 Cervelli
    public void Buy1400Button()
    {
        // The purchase result arrives later through IapManager's listener callbacks, not here.
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("tic");
        GameObject.FindGameObjectWithTag("IapManager").GetComponent<IapManager>().Buy1400Coins();
    }

    // Compra 10000 Cervelli
    public void Buy10000Button()
    {
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("tic");
        GameObject.FindGameObjectWithTag("IapManager").GetComponent<IapManager>().Buy10000Coins();
    }

    // Compra 25000 Cervelli
    public void Buy25000Button()
    {
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("tic");
        GameObject.FindGameObjectWithTag("IapManager").GetComponent<IapManager>().Buy25000Coins();
    }


    // Compra 65000 Cervelli
    public void Buy65000Button()
    {
        GameObject.FindGameObjectWithTag("AudioManager").GetComponent<SoundBehaviour>().PlaySound("tic");
        GameObject.FindGameObjectWithTag("IapManager").GetComponent<IapManager>().Buy65000Coins();
    }
}
