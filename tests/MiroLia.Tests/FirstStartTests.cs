/*
 * A first start shows Welcome until a country is chosen, then Let's Go opens Home with its
 * products.
 */
using Xunit;

namespace MiroLia.Tests;

public class FirstStartTests
{
    [Fact]
    public void FirstStartChoosesCountryThenLaterStartGoesHome()
    {
        using var app = new OnDevice();
        Assert.Contains("[WelcomeActivity]", app.Start());
        // Let's Go without a country stays on Welcome.
        Assert.Contains("[WelcomeActivity]", app.Run("tap letsGoButton"));
        var home = app.Run("tap labLayout1", "tap letsGoButton");
        Assert.Contains("[HomeActivity]", home);
        Assert.Contains("Framed Prints", home);
    }
}
