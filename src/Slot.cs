public class Slot
{
}
