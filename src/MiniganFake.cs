/// <summary>
/// A fake minigun, counted by Achievement173.
/// </summary>
public class MiniganFake
{
}
