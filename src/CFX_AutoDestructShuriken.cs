/*
 * Each time the object is enabled, this moves its renderer to a fixed sorting layer and checks
 * every half second whether the particle system, children included, is still alive. Once it is
 * not, the object is deactivated or destroyed, depending on OnlyDeactivate.
 */
using System.Collections;
using UnityEngine;
 
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;
 
    void OnEnable()
    {
        GetComponent<Renderer>().sortingLayerName = "DeadthParticle";
        StartCoroutine("CheckIfAlive");
    }
 
    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (!GetComponent<ParticleSystem>().IsAlive(true))
            {
                if (OnlyDeactivate)
                {
                    gameObject.SetActive(false);
                }
                else
                    Destroy(gameObject);
                break;
            }
        }
    }
}
