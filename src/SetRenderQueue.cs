/*
 * On Awake, gives the materials of this object's renderers and its children's renderers render
 * queue values, pairing the i-th entry of m_queues with the i-th material slot.
 */
using UnityEngine;

[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {

    private Renderer[] rens;
    [SerializeField] protected int[] m_queues = new int[] { 3000 };

    protected void Awake()
    {
        rens = GetComponentsInChildren<Renderer>();
        foreach (Renderer r in rens)
        {
            // Renderer.materials returns per-renderer instances, so shared material assets stay
            // unchanged.
            Material[] materials = r.materials;
            // Slots beyond the array keep their queue, and extra entries are ignored.
            for (int i = 0; i < materials.Length && i < m_queues.Length; ++i)
            {
                materials[i].renderQueue = m_queues[i];
            }
        }
    }
}
