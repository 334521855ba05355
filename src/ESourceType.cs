/*
 * Declares an enumeration of two source kinds, AC and PG, with no other members.
 */
namespace dp
{
    public enum ESourceType
    {
        AC,
        PG,
    }
}
