/// <summary>
/// Weapon ids. They index the build panel's unlock arrays, so every id is below 71.
/// </summary>
public static class ATT
{
    /// <summary>
    /// These are const, so their values are compiled into every assembly that reads them.
    /// Renumbering one therefore takes effect in other code only once that code is rebuilt. Ids 0
    /// through 56 are each taken once. Above that, only 62, 66 and 68 are taken, and any new id
    /// must still be below 71 and must not repeat one already in use.
    /// </summary>
    public const int ACIDLAUNCHER = 0;
    public const int ARROW_GOBLIN = 1;
    public const int AXE = 2;
    public const int BALLISTA = 3;
    /// <summary>
    /// BARREL (62) lies outside the 0–56 run. Entries are ordered by name, not by value, so check
    /// the values, not the positions, when choosing a free id.
    /// </summary>
    public const int BARREL = 62;
    public const int BLACKHOLE = 4;
    public const int BLOCK = 5;
    public const int BLOCK_LAB = 6;
    public const int CROSSBOW = 7;
    public const int DEATH_RAY = 8;
    public const int DISCO_BALL = 9;
    public const int DRAGON_FIRE = 10;
    public const int DRAGON_FROST = 11;
    public const int FAT_AXE = 12;
    public const int FINGER = 13;
    public const int FIREGUN = 14;
    public const int FISH_LAB = 66;
    public const int FORCE_FIELD = 15;
    public const int GRANATOMET = 16;
    public const int GRAVITY_GUN = 17;
    public const int GUILLOTINE = 18;
    public const int HOOK = 19;
    public const int HOOK_STATIC_LAB = 20;
    public const int ICEGUN = 21;
    public const int LASER = 22;
    public const int LASER_SMALL = 23;
    public const int LIGHTNING = 24;
    public const int MADMAN = 25;
    public const int MINE = 26;
    public const int MINE_LAB = 27;
    public const int MINIGUN_LAB = 28;
    public const int MINIGUN_SLOWDOWN = 29;
    public const int MONSTROLAUNCHER = 30;
    public const int REVOLVER = 31;
    public const int ROBIN_HAY_LAB = 32;
    public const int ROCKET = 33;
    public const int SAW = 34;
    public const int SAWGUN = 35;
    public const int SAW_LAB = 36;
    public const int SAW_TILE = 37;
    public const int SCALE_BIG = 38;
    public const int SCALE_SMALL = 39;
    public const int SHEEP_LAB = 68;
    public const int SHOTGUN = 40;
    public const int SPEAR = 41;
    public const int SPIDER_WEB_LAB = 43;
    public const int SPIKE = 44;
    public const int SPIKE_EXPLOSIVE = 45;
    public const int SPRING = 46;
    public const int SPRING_L = 47;
    public const int SPRING_LAB = 48;
    public const int SPRING_LAB_L = 49;
    public const int SPRING_LAB_R = 50;
    public const int SPRING_R = 51;
    public const int TELEPORT = 52;
    public const int TELEPORT_LAB = 53;
    public const int TESLA_COIL_LAB = 54;
    public const int WATER = 55;
    /// <summary>
    /// WHEEL holds 42, between SPEAR (41) and SPIDER_WEB_LAB (43), even though it is listed last
    /// because the list is sorted by name.
    /// </summary>
    public const int WHEEL = 42;
    public const int ZEROGRAVITY = 56;
}
