public interface IChip
{
}
