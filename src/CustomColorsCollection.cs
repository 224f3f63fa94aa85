using System.Collections;

namespace DrameTec.ColorPicker
{
    /// <summary>
    /// Holds CustomColor objects in a strongly typed collection.
    /// </summary>
    public class CustomColorsCollection : CollectionBase
    {
        /// <summary>Adds an object to the end of the CustomColorsCollection.</summary>
        /// <param name="color">The CustomColor to be added to the end of the CustomColorsCollection.</param>
        public int Add(CustomColor color)
        {
            return List.Add(color);
        }

        /// <summary>Removes an element from the CustomColorsCollection.</summary>
        /// <param name="i">The index of the element to be removed.</param>
        public void Remove(int i)
        {
            List.RemoveAt(i);
        }

        /// <summary>
        /// The indexer is read-only, so items are replaced only by removing and adding; the cast
        /// throws InvalidCastException if a non-CustomColor was stored through the IList interface.
        /// </summary>
        public CustomColor this[int index]
        {
            get 
            { 
                return (CustomColor)List[index]; 
            }
        }
    }
}
