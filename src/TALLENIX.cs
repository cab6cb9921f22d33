public static class TALLENIX
{
    public const string APP_NAME = "Scientific Calculator";

    const string YEAR = "2022";
    public const string COMPANY = "TALLENIX Games";
    public const string COPYRIGHT = "Copyright ©  " + YEAR;
    public const string VERSION = "1.0.0";

    /// <summary>
    /// About text shown to the user, built only from the constants above.
    /// </summary>
    public const string APP_ABOUT = 
		"♔♔♔♔♔♔♔♔♔♔♔♔♔♔♔\n" +
		"● App: " + APP_NAME + "\n" +
		"● Author: Sample Author\n" +
		"● Email: " + "author" + "@mail.example\n" + 
		"● © " + YEAR + " " + COMPANY;
}
