/*
 * Declares an empty public class in the BasePackage namespace, with no members.
 */
namespace BasePackage
{
    public class Class1
    {
        
    }
}
