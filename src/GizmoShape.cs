/// <summary>
/// Two gizmo shapes to choose between: cube or sphere.
/// </summary>
public enum GizmoShape
{
    Cube,
    Sphere
}
