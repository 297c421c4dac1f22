// Stand-in for Boo's runtime (Boo.Lang.Runtime), which no registry serves: only the member the games call.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Boo's "+" with a string on the left joins both operands as text.
        public static string op_Addition(string lhs, object rhs)
        {
            return lhs + rhs;
        }
    }
}
