/*
 * Checks that JpManager gives fixed tokens for known stage numbers and billing product names, and
 * null for any other stage, nonzero third argument or product.
 */
using Xunit;

public class JpManagerTests
{
    [Fact]
    public void StageAndBillingTokens()
    {
        JpManager jp = JpManager.Instance;
        Assert.Equal("ewo2bi", jp.getStageToken(1, 2, 0));
        Assert.Equal("ieqomk", jp.getStageToken(3, 1, 0));
        Assert.Null(jp.getStageToken(1, 2, 1));
        Assert.Null(jp.getStageToken(1, 1, 0));
        Assert.Null(jp.getStageToken(4, 1, 0));
        Assert.Equal("f4nr7g", jp.getBillingToken("jewel15"));
        Assert.Null(jp.getBillingToken("jewel16"));
    }
}
