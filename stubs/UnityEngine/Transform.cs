// Stand-in for Unity's Transform: parent and children, local position and scale (no rotation).
using System.Collections.Generic;

namespace UnityEngine {

public class Transform : Component {
    Transform mParent;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;

    public Transform parent {
        get { return mParent; }
        set {
            if (mParent != null) mParent.children.Remove(this);
            mParent = value;
            if (value != null) value.children.Add(this);
        }
    }

    public Transform Find (string name) {
        foreach (Transform child in children) if (child.name == name) return child;
        return null;
    }

    public Vector3 position {
        get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
        set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
    }

    /// <summary>
    /// Unlike Unity's TransformPoint, this applies no rotation, only each level's scale and offset
    /// up the parent chain.
    /// </summary>
    public Vector3 TransformPoint (Vector3 point) {
        Vector3 p = Vector3.Scale(point, localScale) + localPosition;
        return mParent == null ? p : mParent.TransformPoint(p);
    }

    public Vector3 InverseTransformPoint (Vector3 point) {
        Vector3 p = (mParent == null ? point : mParent.InverseTransformPoint(point)) - localPosition;
        return new Vector3(p.x / localScale.x, p.y / localScale.y, localScale.z == 0 ? 0 : p.z / localScale.z);
    }
}
}
