/// <summary>
/// Holds constants shared across the scenes: scene names for Application.LoadLevel, depth values,
/// enemy spawn and speed settings, upgrade level caps, currency and fuel caps, rating rewards and
/// message texts.
/// </summary>
public class UConst
{
    /// <summary>
    /// Application.LoadLevel looks scenes up by these names, so each must match a scene name in the
    /// build settings exactly.
    /// </summary>
    public const string SCENE_TITLE = "SceneTitle";
    public const string SCENE_CREDIT = "SceneCredit";
    public const string SCENE_SHOP = "SceneShop";
    public const string SCENE_PLAY = "ScenePlay";

    public const float DEPTH_TARGET_GUI = -900f;
    public const float Z_DEPTH_EFFECT = -100f;
    public const float Z_DEPTH_PROJECTILE = 1000f;
    public const float Z_DEPTH_PLANET = 4000f;
    public const float Z_DEPTH_SATELITE = 3000f;
    public const float Z_DEPTH_STARDUST = 4000f;

    public const int MAX_ENEMY_SPAWN_COUNT = 5;
    public const float POS_ENEMY_STARTING_X = 1060f;
    public const float POS_ENEMY_STARTING_Y = 640f;
    public const float SPEED_ENEMY_X = -200f;
    public const float SPEED_ENEMY_Y = 0f;

    public const float SPEED_ENEMY_X_START = -170f;
    public const float SPEED_ENEMY_X_GAP = 20f;
    public const float SPEED_ENEMY_X_RAND_GAP = 50f;
    public const float SPEED_ENEMY_Y_RAND_GAP = 300f;
    public const float SPEED_DRONE = 100f;

    /// <summary>
    /// MAX_TURRET_COUNT sets the size of both the turret list and the tractor beam list in
    /// UPlayData, so changing it changes the slot count for both.
    /// </summary>
    public const int MAX_TURRET_COUNT = 5;
    public const int MAX_MISSILE_LV = 15;
    public const int MAX_TRACTOR_BEAM_LV = 10;
    public const int MAX_ENGINE_LV = 10;
    public const int MAX_DRONE_LV = 15;
    public const float SPEED_MISSILE = 1100f;

    /// <summary>
    /// UPlayData clamps mineral and gem totals to these caps after each increase. 999999999 leaves
    /// about 1.1 billion of room below int.MaxValue, so one addition smaller than that cannot
    /// overflow before the clamp runs.
    /// </summary>
    public const int MAX_MINERAL_AMOUNT = 999999999;
    public const int MAX_GEM_AMOUNT = 999999999;
    /// <summary>
    /// Fuel starts at this value and IncreaseFuel clamps to it, so the 100 fuel the shop adds after
    /// a damaged return never lifts the total above 1000.
    /// </summary>
    public const int MAX_FUEL_AMOUNT = 1000;

    public const int MAX_GEM_PACKAGE_COUNT = 3;
    public const int MAX_MINERAL_PACKAGE_COUNT = 3;

    public const float DEFAULT_TRACTION_POWER = 250f;
    public const float DELTA_TRACTION_POWER = 50f;

    public const string SPRITE_NAME_TARGET_ENTITY = "Target";
    public const string SPRITE_NAME_TARGET_MONEY = "TargetMoney";

    public const double UNIT_POS_HIGH = 1000000;

    /// <summary>
    /// The shop grants MINERAL_BY_RATE for rating and MINERAL_BY_NO_RATE for declining, and both
    /// answers also mark the rating as done.
    /// </summary>
    public const int MINERAL_BY_RATE = 3000;
    public const int MINERAL_BY_NO_RATE = 1000;

    public const string STR_NOT_ENOUGH_MINERALS = "Not Enough Minerals";
    public const string STR_NOT_ENOUGH_GEMS = "Not Enough Gems";
    public const string STR_TURRET_LEVEL_IS_FULL = "Turret Level is Full";
    public const string STR_ENGINE_LEVEL_IS_FULL = "Engine Level is Full";
    public const string STR_DRONE_LEVEL_IS_FULL = "Drone Level is Full";
    public const string STR_FUEL_IS_FULL = "Fuel is full";
    public const string STR_REACH = "Reach";
    public const string STR_UPGRADE = "Upgrade";
    public const string STR_SUPPLY = "Supply";
    public const string STR_BOUGHT_MINERALS = "Bought Minerals";
    public const string STR_EARN_MINERALS = "Earn Minerals";
    public const string STR_IGNITION_SEQUENCE_START = "IGNITION SEQUENCE START";
    public const string STR_ALL_ENGINE_RUNNING = "All Engine Running";
    public const string STR_NEED_MORE_MISSILE_TURRET = "Need more missile turret";
    public const string STR_NEED_MORE_TRACTOR_BEAM_TURRET = "Need more tractor beam turret";
}
