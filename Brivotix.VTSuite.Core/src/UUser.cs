namespace Brivotix.VTSuite.Core
{
    /// <summary>
    /// The user signed in to this process; its id is written as the creating or updating user.
    /// </summary>
    public static class UUser
    {
        private static User user;

        public static void SetUser(User signedIn)
        {
            user = signedIn;
        }

        public static User GetUser()
        {
            return user;
        }

        public static int GetUserId()
        {
            return user.UserId;
        }
    }
}
