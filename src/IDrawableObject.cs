/*
 * Contract for objects that expose a readable and settable CardObject reference.
 */
namespace EasyCreateCard4
{
    public interface IDrawableObject
    {
        CardObject Card
        {
            get;
            set;
        }
    }
}
