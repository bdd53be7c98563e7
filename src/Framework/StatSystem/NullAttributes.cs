namespace Framework.StatSystem
{
    public class NullAttributes : Attributes
    {

    }
}
