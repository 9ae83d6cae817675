// Stand-in for Serialize.Linq's BinarySerializer: picks the binary form for ExpressionSerializer.
namespace Serialize.Linq.Serializers
{
    public class BinarySerializer
    {
    }
}
