/// <summary>
/// Compile-time string constants naming eleven achievements and two leaderboards, so other code can
/// refer to them by field name instead of repeating literals. Because they are const, their values
/// are copied into each calling assembly at compile time, so changing one requires rebuilding the
/// code that uses it.
/// </summary>
public static class GPGSIds
{
    public const string achievement_test10 = "ACHIEVEMENT_TEST10_ID";
    public const string leaderboard_test0 = "LEADERBOARD_TEST0_ID";
    public const string leaderboard_test1 = "LEADERBOARD_TEST1_ID";
    public const string achievement_test0 = "ACHIEVEMENT_TEST0_ID";
    public const string achievement_test1 = "ACHIEVEMENT_TEST1_ID";
    public const string achievement_test2 = "ACHIEVEMENT_TEST2_ID";
    public const string achievement_test3 = "ACHIEVEMENT_TEST3_ID";
    public const string achievement_test4 = "ACHIEVEMENT_TEST4_ID";
    public const string achievement_test5 = "ACHIEVEMENT_TEST5_ID";
    public const string achievement_test6 = "ACHIEVEMENT_TEST6_ID";
    public const string achievement_test7 = "ACHIEVEMENT_TEST7_ID";
    public const string achievement_test8 = "ACHIEVEMENT_TEST8_ID";
    public const string achievement_test9 = "ACHIEVEMENT_TEST9_ID";
}
