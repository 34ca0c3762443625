/*
 * After a scene with build index 1, 2 or 3 loads, waits 0.75 s and then lets one Space press call
 * GameManager.GoPoopSkip; the flag is cleared on use, so each load allows one skip.
 */
using System.Collections;
using UnityEngine;

public class UpgradeSkip : MonoBehaviour {
    private bool isLoaded = false;

    private void OnLevelWasLoaded(int level)
    {
        for(int i = 1; i <= 3; i++)
        {
            if (level == i)
            {
                StartCoroutine(SetLoaded());
                break;
            }
        }
    }

    IEnumerator SetLoaded()
    {
        yield return new WaitForSeconds(0.75f);
        isLoaded = true;
    }

    private void Update()
    {
        if (this.isActiveAndEnabled)
        {
            if (isLoaded && Input.GetKeyDown(KeyCode.Space))
            {
                isLoaded = false;
                GameManager.GoPoopSkip();
            }
        }
    }
}
