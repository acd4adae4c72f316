// Stand-in for H3VR's attachment classes: a part and the mount it sits on.
using UnityEngine;

public class MetalPart : MonoBehaviour
{
    public AttachmentMount curMount;
}

public class AttachmentMount : MonoBehaviour
{
    public MetalPart owner;

    public AttachmentMount GetRootMount()
    {
        return owner != null && owner.curMount != null ? owner.curMount.GetRootMount() : this;
    }
}
