/*
 * Immutable pair of a generation number and the GenerationSource that issued it. It is used to
 * decide whether an update both differs from a given index and is the newest its source has
 * produced.
 */
namespace MiroNix.modules.view.inout
{
    public struct GenerationIndex
    {
        //Generationsmerker. 
        private int i_Generation;
        private GenerationSource h_GenSource;

        public GenerationIndex(int InitGeneration, GenerationSource Source)
        {
            i_Generation = InitGeneration;
            h_GenSource = Source;
        }

        public bool isNewAndNewestGeneration(GenerationIndex h_CurrentGenerationIndex)
        {
            int i_NewestGeneration = GenSource.NewestGeneration;
            int i_CurrentGeneration = h_CurrentGenerationIndex.i_Generation;

            // Example: if the source's newest is 5, this index is 5 and the current one is 3, the
            // result is true. If current were also 5, or this index were 4, the result is false.
            // Only the numbers are compared, not the sources.
            if (i_Generation != i_CurrentGeneration && i_Generation == i_NewestGeneration)
            {
                return true;
            }

            return false;
        }

        // -1 gibt es noch nicht, es existiert keine Generation 0, es wird bei anderen Generationen um eins inkrementiert.
        public static GenerationIndex Old = new GenerationIndex(-1, null);

        public GenerationSource GenSource
        {
            get { return h_GenSource; }
        }
    }
}
