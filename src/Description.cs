using UnityEngine;

public class Description : MonoBehaviour
{
    public void TurnOff()
    {
        gameObject.SetActive(false);
    }
}
