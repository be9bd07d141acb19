/// <summary>
/// Changes one or two components of a Transform's position, local position, Euler rotation or scale
/// while keeping the others. Vector3 is a struct returned by value, so each helper reads the
/// vector, edits the component and assigns the whole vector back. The world variants use position,
/// eulerAngles and rotation, and the Local ones use localPosition, localEulerAngles and
/// localRotation.
/// </summary>
public static class TransformExtensions
{
    public static void SetPositionXY(this UnityEngine.Transform transform, System.Single newX, System.Single newY)
    {
        transform.position = new UnityEngine.Vector3(newX, newY, transform.position.z);
    }

    /// <summary>
    /// Only x and y of newPos are used; the transform keeps its own world z.
    /// </summary>
    public static void SetPositionXY(this UnityEngine.Transform transform, UnityEngine.Vector3 newPos)
    {
        transform.position = new UnityEngine.Vector3(newPos.x, newPos.y, transform.position.z);
    }

    public static void SetLocalPositionXY(this UnityEngine.Transform transform, UnityEngine.Vector3 newPos)
    {
        transform.localPosition = new UnityEngine.Vector3(newPos.x, newPos.y, transform.localPosition.z);
    }

    /// <summary>
    /// Copies the other transform's local x and y as plain numbers, even though they are measured
    /// against that transform's own parent.
    /// </summary>
    public static void SetLocalPositionXY(this UnityEngine.Transform transform, UnityEngine.Transform otherTransform)
    {
        transform.localPosition = new UnityEngine.Vector3(otherTransform.localPosition.x, otherTransform.localPosition.y, transform.localPosition.z);
    }

    /// <summary>
    /// Keeps the current local height while taking x and z from newPos.
    /// </summary>
    public static void SetLocalPositionXZ(this UnityEngine.Transform transform, UnityEngine.Vector3 newPos)
    {
        transform.localPosition = new UnityEngine.Vector3(newPos.x, transform.localPosition.y, newPos.z);
    }

    public static void SetPositionXZ(this UnityEngine.Transform transform, System.Single newX, System.Single newZ)
    {
        transform.position = new UnityEngine.Vector3(newX, transform.position.y, newZ);
    }

    public static void SetPositionXZ(this UnityEngine.Transform transform, UnityEngine.Vector3 newPos)
    {
        transform.position = new UnityEngine.Vector3(newPos.x, transform.position.y, newPos.z);
    }

    /// <summary>
    /// Takes the other transform's world x and z but keeps this transform's world height.
    /// </summary>
    public static void SetPositionXZ(this UnityEngine.Transform transform, UnityEngine.Transform otherTransform)
    {
        transform.position = new UnityEngine.Vector3(otherTransform.position.x, transform.position.y, otherTransform.position.z);
    }

    /// <summary>
    /// Single-axis setters: the Local ones act in parent space, the others in world space.
    /// </summary>
    public static void SetLocalPositionX(this UnityEngine.Transform transform, System.Single newX)
    {
        UnityEngine.Vector3 newPos = transform.localPosition;
        newPos.x = newX;
        transform.localPosition = newPos;
    }

    public static void SetLocalPositionY(this UnityEngine.Transform transform, System.Single newY)
    {
        UnityEngine.Vector3 newPos = transform.localPosition;
        newPos.y = newY;
        transform.localPosition = newPos;
    }

    public static void SetLocalPositionZ(this UnityEngine.Transform transform, System.Single newZ)
    {
        UnityEngine.Vector3 newPos = transform.localPosition;
        newPos.z = newZ;
        transform.localPosition = newPos;
    }

    public static void SetPositionX(this UnityEngine.Transform transform, System.Single newX)
    {
        UnityEngine.Vector3 newPos = transform.position;
        newPos.x = newX;
        transform.position = newPos;
    }

    public static void SetPositionY(this UnityEngine.Transform transform, System.Single newY)
    {
        UnityEngine.Vector3 newPos = transform.position;
        newPos.y = newY;
        transform.position = newPos;
    }

    public static void SetPositionZ(this UnityEngine.Transform transform, System.Single newZ)
    {
        UnityEngine.Vector3 newPos = transform.position;
        newPos.z = newZ;
        transform.position = newPos;
    }

    /// <summary>
    /// Unity recomputes Euler angles from the stored rotation, so a value read back later may
    /// differ but be equivalent, such as 330 for -30.
    /// </summary>
    public static void SetEulerY(this UnityEngine.Transform transform, System.Single newY)
    {
        UnityEngine.Vector3 newRotation = transform.eulerAngles;
        newRotation.y = newY;
        transform.eulerAngles = newRotation;
    }

    public static void SetLocalEulerX(this UnityEngine.Transform transform, System.Single newX)
    {
        UnityEngine.Vector3 newRot = transform.localEulerAngles;
        newRot.x = newX;
        transform.localEulerAngles = newRot;
    }

    /// <summary>
    /// Cap uses this for its yaw; x and z keep the values Unity reports for the current rotation.
    /// </summary>
    public static void SetLocalEulerY(this UnityEngine.Transform transform, System.Single newY)
    {
        UnityEngine.Vector3 newRot = transform.localEulerAngles;
        newRot.y = newY;
        transform.localEulerAngles = newRot;
    }

    public static void SetLocalEulerZ(this UnityEngine.Transform transform, System.Single newZ)
    {
        UnityEngine.Vector3 newRot = transform.localEulerAngles;
        newRot.z = newZ;
        transform.localEulerAngles = newRot;
    }

    /// <summary>
    /// Sets local scale only; the resulting world size also depends on the parents' scale.
    /// </summary>
    public static void SetScaleX(this UnityEngine.Transform transform, System.Single newX)
    {
        UnityEngine.Vector3 newScale = transform.localScale;
        newScale.x = newX;
        transform.localScale = newScale;
    }

    /// <summary>
    /// Scale is not copied.
    /// </summary>
    public static void CopyPosRotFrom(this UnityEngine.Transform transform, UnityEngine.Transform otherTransform)
    {
        transform.position = otherTransform.position;
        transform.rotation = otherTransform.rotation;
    }

    /// <summary>
    /// Position and rotation are set in world space but scale in local space, so under a scaled
    /// parent the world size need not be one.
    /// </summary>
    public static void Reset(this UnityEngine.Transform transform)
    {
        transform.position = UnityEngine.Vector3.zero;
        transform.rotation = UnityEngine.Quaternion.identity;
        transform.localScale =  UnityEngine.Vector3.one;
    }

    /// <summary>
    /// Zeroes everything relative to the parent, leaving the object at the parent's pivot with the
    /// parent's orientation and scale.
    /// </summary>
    public static void ResetLocal(this UnityEngine.Transform transform)
    {
        transform.localPosition = UnityEngine.Vector3.zero;
        transform.localRotation = UnityEngine.Quaternion.identity;
        transform.localScale =  UnityEngine.Vector3.one;
    }
}
