/*
 * One list box row: image path, displayed name and group.
 */
namespace DradaRia
{
    public class SampleData
    {
        public string ImagePath { get; set; }
        public string Name { get; set; }
        public string Group { get; set; }
    }
}
