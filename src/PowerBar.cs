/*
 * Stores the chosen power in GameManager.PoopShootForce, which PoopShooter2.Fire multiplies into
 * launch speed.
 */
using UnityEngine;

public class PowerBar : MonoBehaviour
{
    public void SetPower(int value)
    {
        GameManager.PoopShootForce = value;
    }
}
