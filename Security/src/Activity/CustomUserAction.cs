using ActivitiesInterface;

namespace Security.Activity
{
    /// <summary>
    /// The user's choices that the HandleOwpActivity acts on, as values of the shared
    /// <see cref="UserAction"/> kept in the activity content.
    /// </summary>
    public static class CustomUserAction
    {
        public const UserAction Cancel = UserAction.Cancel;
    }
}
