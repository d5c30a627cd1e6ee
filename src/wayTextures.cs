/*
 * Swaps the main texture of the shared material between a default and a wrong-way texture.
 * wrongWayB is true while the default is shown, so each method sets the texture only on a change.
 * Because sharedMaterial is used, every renderer sharing that material changes too.
 */
using UnityEngine;

public class wayTextures : MonoBehaviour
{   
    public Texture defaultTexture;
    public Texture wrongWayTexture;
    public bool wrongWayB;
    public void wrongWay()
    {
        if(wrongWayB == true)
        {
            GetComponent<MeshRenderer>().sharedMaterial.SetTexture("_MainTex",wrongWayTexture);
            wrongWayB = false;
        }
    }

    public void defaultWay()
    {
        if(wrongWayB == false)
        {
            GetComponent<MeshRenderer>().sharedMaterial.SetTexture("_MainTex",defaultTexture);
            wrongWayB = true;
        }
    }
    
    void Start()
    {
        GetComponent<MeshRenderer>().sharedMaterial.SetTexture("_MainTex",defaultTexture);
        wrongWayB = true;
    }

}
