/*
 * A flag that RageEffect sets while rage lasts.
 */
namespace Framework.Common
{
    public interface IUnbreakable
    {
        bool Unbreakable { get; set; }
    }
}
