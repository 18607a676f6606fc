/// <summary>
/// The current game mode. MODE converts to int, so the mode can be compared with the numbers the
/// panels use: 0 lab, 1 medieval dungeon, 2 sandbox challenge, 3 destroy (desert), 4 hand mode.
/// </summary>
public static class GameMode
{
    public struct MODE
    {
        public const int LAB = 0;
        public const int MEDIEVAL = 1;
        public const int CHALLANGE = 2;
        public const int DESTROY = 3;
        public const int HANDMODE = 4;

        private int m_value;

        public MODE(int value)
        {
            m_value = value;
        }

        public static implicit operator int(MODE m)
        {
            return m.m_value;
        }
    }

    private static int m_mode = MODE.LAB;

    public static MODE GetGameMode()
    {
        return new MODE(m_mode);
    }

    public static void SetGameMode(int mode)
    {
        m_mode = mode;
    }

    public static bool IsDungeonMode()
    {
        return m_mode == MODE.MEDIEVAL;
    }

    public static bool GetInSandbox()
    {
        return m_mode == MODE.CHALLANGE;
    }
}
