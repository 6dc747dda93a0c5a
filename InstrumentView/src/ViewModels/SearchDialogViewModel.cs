/*
 * Holds a search range as two public bounds, with no behaviour.
 */
namespace InstrumentView.ViewModels
{
    class SearchDialogViewModel
    {
        public double SearchRangeMin;
        public double SearchRangeMax;

        public SearchDialogViewModel()
        {
        }
    }

}
