/*
 * In edit and play mode, the first Update sets the MeshRenderer's sortingOrder to 5 and the shared
 * material's render queue to m_RenderQueue, which affects every renderer using that material.
 */
using UnityEngine;

[ExecuteInEditMode]
public class XChangeShareMaterialRenderQueue : MonoBehaviour {

	protected bool m_bSet = false;
	public int m_RenderQueue = 5000;
	public bool m_bAutoDestroy = true;

	// Update is called once per frame
	void Update () {
        if (!m_bSet)
        {
            m_bSet = true;

            if (GetComponent<MeshRenderer>() != null)
            {   
                GetComponent<MeshRenderer>().sortingOrder = 5;
            }
            
            if (GetComponent<Renderer>() != null)
            {
                GetComponent<Renderer>().sharedMaterial.renderQueue = m_RenderQueue;
            }
        }
    }
}
