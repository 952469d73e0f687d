namespace Entities
{
    /// <summary>
    /// The signed-in user, handed out by the host's getUser.
    /// </summary>
    public class UserEntity
    {
    }
}
