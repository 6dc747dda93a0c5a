// The namespace of the messages the shell passes between its screens; the screens written so far
// send none.
namespace InstrumentView.Messages
{
}
