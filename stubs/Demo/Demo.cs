// Placeholder for a namespace that is only imported.
namespace Demo
{
    public class Placeholder { }
}
