/*
 * Shop entry for one upgrade. It removes itself in Awake if the upgrade was already bought, and
 * tints its text green while the upgrade is affordable. ApplyUpgrade spends the cost, records the
 * name in Score.instance.upgrades and closes the description.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeIcon : MonoBehaviour
{
    public string upgradeName = string.Empty;
    public Description description;
    public int cost;
    public Text textColor;
    public Color startingColor;

    private void Awake()
    {
        if (Score.instance.upgrades.Contains(upgradeName))
        {
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        if (Score.instance.money >= cost)
        {
            textColor.color = Color.green;
        }
        else
        {
            textColor.color = startingColor;
        }
    }

    public void ApplyUpgrade()
    {
        if (Score.instance.money >= cost)
        {
            Score.instance.buySound.Play();
            // With 50 money and cost 30, 20 remains; below the cost nothing happens.
            Score.instance.money -= cost;
            Score.instance.upgrades.Add(upgradeName);
            description.TurnOff();
            Destroy(gameObject);
        }
    }
}
