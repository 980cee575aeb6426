public interface IGenerated
{
}
