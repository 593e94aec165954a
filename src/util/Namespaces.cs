// Namespaces the game's files import that hold nothing the game needs.
namespace java.util
{
}

namespace util
{
}

namespace bririlin.common
{
}
