// Stand-in for com.ootii.Helpers: the scripts only import the namespace (DordevexProfileButton), so it holds one
// placeholder type.
namespace com.ootii.Helpers
{
    /// <summary>Placeholder: nothing of the helpers is used.</summary>
    public static class StringHelper { }
}
