// Stand-in for UnityEngine.Rendering (engine): SortingGroup holding its draw order.
namespace UnityEngine.Rendering
{
    public sealed class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}
