/*
 * Shop entry for one skin. SetItem redraws its price, label and button state from saved stats. The
 * button buys the skin when it is unowned and equips it when owned. Both actions save and then
 * refresh every SkinItem, so all buttons reflect the new balance and equipped skin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkinItem : MonoBehaviour
{
    [SerializeField]
    private int index;
    [SerializeField]
    private Image skinImage;
    [SerializeField]
    private Text skinText;
    [SerializeField]
    private Sprite skin;
    [SerializeField]
    private Text skinCostText;
    [SerializeField]
    private string title;
    [SerializeField]
    private List<int> price;

    [SerializeField]
    private GameObject pricePanel;

    [SerializeField]
    private Button button;

    [SerializeField]
    private Text buttonText;


    private PlayerStats stats;
    private LocalizationParser parser;

    void Start()
    {
        parser = FindObjectOfType<LocalizationParser>();

        skinText.text = title;
        skinImage.sprite = skin;

        SetItem();

        button.onClick.AddListener(ButtonPress);
    }

    void Update()
    {

    }


    public void SelectSkin()
    {
        stats = FileManager.GetPlayerStatsFromFile();
        stats.currentSkin = index;

        FileManager.SavePlayerStats(stats);

        SkinItem[] skins = FindObjectsOfType<SkinItem>();

        foreach (SkinItem skin in skins)
        {
            skin.SetItem();
        }

        FindObjectOfType<GameManager>().SetPlayer();
    }

    public void ButtonPress()
    {
        // Uses the stats loaded by the last SetItem call, so Start must have run before the first
        // press.
        if(stats.skinsAvailable[index] == false)
        {
            BuySkin();
        }
        else
        {
            SelectSkin();
        }
    }


    public void BuySkin()
    {
        stats = FileManager.GetPlayerStatsFromFile();

        // Both currencies are charged; SetItem leaves an unowned skin's button clickable only when
        // both balances cover its price.
        stats.stars -= price[0];
        stats.sauces -= price[1];
        stats.skinsAvailable[index] = true;
        FileManager.SavePlayerStats(stats);

        SkinItem[] skins = FindObjectsOfType<SkinItem>();

        foreach (SkinItem skin in skins)
        {
            skin.SetItem();
        }

    }

    public void SetItem()
    {
        stats = FileManager.GetPlayerStatsFromFile();

        pricePanel.SetActive(!stats.skinsAvailable[index]);

        // Shows the star price, falling back to the sauce price when the star price is zero; e.g.
        // a price of [0, 50] shows 50.
        if (price[0] != 0)
        {
            skinCostText.text = price[0].ToString();
        }
        else
        {
            skinCostText.text = price[1].ToString();
        }


        buttonText.text = stats.skinsAvailable[index] ? parser.GetData("select") : parser.GetData("equip");
        buttonText.alignment = stats.skinsAvailable[index] ? TextAnchor.MiddleCenter : TextAnchor.MiddleRight;

        // Owned skins are clickable; unowned ones only if stars >= price[0] and sauces >=
        // price[1]. For example, 30 stars against [40, 0] disables the button. The equipped skin
        // is then disabled regardless.
        button.interactable = stats.skinsAvailable[index] ? true : stats.stars >= price[0] && stats.sauces >= price[1] ? true : false;

        if (index == stats.currentSkin)
            button.interactable = false;

        if (!stats.skinsAvailable[index])
        {
            buttonText.fontSize = 25;
        }
        else
        {
            buttonText.fontSize = 30;
        }


    }


}
