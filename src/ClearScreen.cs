/// <summary>
/// The clear-screen camera state the outline checks before drawing.
/// </summary>
public class ClearScreen
{
    private bool m_inClear = false;

    public bool inClear
    {
        get { return m_inClear; }
    }
}
