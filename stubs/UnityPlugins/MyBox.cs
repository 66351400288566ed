// Replacement for the MyBox plug-in: nothing of it is used; this only makes its namespace exist.
namespace MyBox
{
    public static class MyBoxNamespace { }
}
