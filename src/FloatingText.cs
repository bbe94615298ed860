/// <summary>
/// Field type of Floating3D only; it has no members.
/// </summary>
public class FloatingText
{
}
