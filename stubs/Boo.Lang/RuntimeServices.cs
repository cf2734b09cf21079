// Stand-in for Boo.Lang's runtime: only the equality test that src/ calls.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        /// <summary>True when both are the same object or equal values (a boxed Vector3 by value).</summary>
        public static bool EqualityOperator(object lhs, object rhs)
        {
            return ReferenceEquals(lhs, rhs) || (lhs != null && lhs.Equals(rhs));
        }
    }
}
