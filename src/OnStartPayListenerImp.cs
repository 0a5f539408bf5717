public class OnStartPayListenerImp
{
}
