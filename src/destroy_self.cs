/*
 * Destroys its own object destroyInXSeconds after starting, and deactivates the object when the
 * application quits.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class destroy_self : MonoBehaviour
{
    public int destroyInXSeconds = 5;

    public IEnumerator Start()
    {
        yield return new WaitForSeconds(this.destroyInXSeconds);
        GameObject.Destroy(this.gameObject);
    }

    public void OnApplicationQuit() => this.gameObject.SetActive(false);
}
