namespace Enterprise.Common
{
    /// <summary>
    /// Actions for the places where one is required and nothing is to be done.
    /// </summary>
    public static class Actions
    {
        public static void DoNothing()
        {
        }

        public static void DoNothing<T>(T argument)
        {
        }

        /// <summary>
        /// The handler of an event with a sender and arguments that does nothing with them.
        /// </summary>
        public static void DoNothing<TSender, TArguments>(TSender sender, TArguments arguments)
        {
        }
    }
}
