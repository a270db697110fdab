/*
 * Holds a user name and password pair, both empty by default.
 */
namespace Moses
{
    public class Network_
    {
        public string User { get; set; } = "";
        public string Password { get; set; } = "";
    }
}
