/// <summary>
/// Instances convert implicitly to bool: true when non-null, false when null.
/// </summary>
public class Nullable
{
    public Nullable()
    {
    }

    public static implicit operator bool(Nullable o)
    {
        return !(o == null);
    }
}
