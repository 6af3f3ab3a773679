/*
 * Declares one Show call taking an int location and a UIView callback.
 */
namespace DraveLio {
    public interface IUIView {

        void Show( int location, UIView.UIViewDelegate callback );
    }
}
