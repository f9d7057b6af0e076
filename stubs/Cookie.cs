// Stand-in for Dazzle.BaseClassLibrary.Net.Cookie, which part 008's IAuthManagerConnection passes
// around. No member of it is used, so it is declared empty.
namespace Dazzle.BaseClassLibrary.Net
{
    public class Cookie
    {
    }
}
