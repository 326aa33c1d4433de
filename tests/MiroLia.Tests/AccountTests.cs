/*
 * Drives the app on an OnDevice through scripted console commands and checks three things: the
 * text each Run prints, the fake server's records in app.State, and what the app's own
 * CustomerService and OrderService hold, resolved from its static Autofac container. Most tests
 * start from AtSignIn, which leaves the device on the sign-in screen that the cart's checkout
 * opens. From there they cover a wrong password, password reset, registration, the prefilled
 * ship-to address and sign-out. The last three tests start plain devices to check how deep links
 * and Branch data are logged.
 */
using Autofac;
using MiroLia.Moblile.Shared.Services;
using Xunit;

namespace MiroLia.Tests;

public class AccountTests
{
    /// <summary>
    /// Three list choices, the gallery's first image, crop and two continues leave one print in the
    /// cart. A later badge of "1" shows this.
    /// </summary>
    static readonly string[] PrintToCart = ["item listView 0", "item listView 0", "item listView 0", "item gridview 0", "tap btn_crop", "tap btn_continue", "tap btn_continue"];
    /// <summary>
    /// Mary's credentials match a customer the fake server already knows; her stored address is
    /// what the address form later shows.
    /// </summary>
    static readonly string[] SignIn = ["type loginEmailTextInputEditText mary@example.com", "type loginPasswordTextInputEditText Secret123", "tap signInButton"];

    /// <summary>
    /// A fresh device with one 1200x1800 gallery image, one print in the cart, stopped on the
    /// sign-in screen; the caller owns the returned device and disposes it with using.
    /// </summary>
    static OnDevice AtSignIn()
    {
        var app = new OnDevice().Image("Camera/a.jpg", 1200, 1800);
        app.ToHome();
        app.Run(PrintToCart);
        Assert.Contains("[LoginActivity]", app.Run("tap checkoutButton"));
        return app;
    }

    /// <summary>
    /// Reads the app's own CustomerService, so assertions see what the app stored locally, not the
    /// server's copy.
    /// </summary>
    static T Get<T>(Func<CustomerService, T> read) => read(MiroLia.Mobile.Droid.App.Container.Resolve<CustomerService>());

    [Fact]
    public void SignInForgotPasswordAndRegisterFromCheckout()
    {
        using var app = AtSignIn();
        var wrong = app.Run("type loginEmailTextInputEditText mary@example.com", "type loginPasswordTextInputEditText nope", "tap signInButton");
        Assert.Contains("--- dialog: Oops! ---", wrong);
        Assert.Contains("The e-mail address or password is not correct.", wrong);

        // Each Run after a dialog starts with "dialog OK" to close the dialog the previous Run
        // left open; the reset dialog takes the typed address.
        Assert.Contains("Please check your inbox for instructions.", app.Run("dialog OK", "tap forgotPasswordButton", "type dialog mary@example.com", "dialog Submit"));
        // The fake server records each reset request by e-mail address.
        Assert.Contains("mary@example.com", app.State.PasswordResets);

        // Only the last name is filled, so the three other fields' messages appear, one per line,
        // in form order.
        var missing = app.Run("dialog OK", "tap signInNoAccountButton", "type last_name_edit_text Lee", "tap sign_up_button");
        Assert.Contains("First name is required\nEmail address is required\nPassword is required", missing);
        Assert.DoesNotContain("Last name is required", missing);
        // The e-mail ann@example is refused as malformed, and nothing reaches the server until the
        // form is valid.
        var malformed = app.Run("dialog OK", "type first_name_edit_text Ann", "type email_address_edit_text ann@example", "type password_edit_text pw1234", "tap sign_up_button");
        Assert.Contains("Email address format is not valid.", malformed);
        Assert.DoesNotContain(app.State.Customers, c => c.Name == "Ann Lee");

        // Registered: back past the sign-in screen, signed in, the checkout goes on to the address.
        Assert.Contains("ship_to_address_line: \"Ann Lee\"", app.Run("dialog OK", "type email_address_edit_text ann@example.studio", "tap sign_up_button"));
        // The server's customer joins first and last name; EmailAdddress is the entity's own
        // spelling.
        Assert.Contains(app.State.Customers, c => c.EmailAdddress == "ann@example.studio" && c.Name == "Ann Lee");
        // The app also keeps the new customer locally, so registering signs in at once.
        Assert.Equal("ann@example.studio", Get(s => s.GetCustomer()).EmailAdddress);
    }

    [Fact]
    public void AddressPrefilledFromCustomerListsMissingAndSaveUploads()
    {
        using var app = AtSignIn();
        var form = app.Run(SignIn);
        // The ship-to name and address fields come prefilled from Mary's stored customer record.
        Assert.Contains("ship_to_address_line: \"Mary Murphy\"", form);
        Assert.Contains("ship_address_line1_edit_text: \"1 Main Street\"", form);
        Assert.Contains("ship_postcode_edit_text: \"D01 X2Y3\"", form);
        Assert.Contains("ship_country_edit_text: \"Ireland\"", form);

        var missing = app.Run("type ship_address_line1_edit_text", "type ship_postcode_edit_text", "tap save_button");
        Assert.Contains("Address Line 1 required\nPostcode required", missing);
        Assert.DoesNotContain("City/Town required", missing);
        // An invalid form saves no address in the app.
        Assert.Null(Get(s => s.GetAddress()));

        // A valid save moves on to the checkout cart, whose upload step creates one order for
        // customer 1 and sends one photo.
        var checkout = app.Run("dialog OK", "type ship_address_line1_edit_text 2 Quay Road", "type ship_postcode_edit_text D02", "tap save_button");
        Assert.Contains("[CheckoutCartActivity]", checkout);
        Assert.Contains("screen_name=Upload", checkout);
        Assert.Equal("2 Quay Road", Get(s => s.GetAddress()).AddressLine1);
        var order = Assert.Single(app.State.Orders);
        Assert.Equal(1, order.CustomerId);
        Assert.Single(app.State.Photos);
    }

    [Fact]
    public void SignOutClearsCustomerOrderAndAddressAndCheckoutAsksToSignInAgain()
    {
        using var app = AtSignIn();
        app.Run(SignIn);
        // Saves the prefilled address unchanged, so an address exists for sign-out to clear.
        app.Run("tap save_button");
        Assert.NotNull(Get(s => s.GetAddress()));
        // Eight backs return to Home; the badge shows the cart still holds its one print before
        // sign-out.
        var home = app.Run(Enumerable.Repeat("back", 8).ToArray());
        Assert.Contains("[HomeActivity]", home);
        Assert.Contains("badgeTextView: \"1\"", home);

        // Sign-out is reached through the navigation menu, which "home" opens first.
        Assert.Contains("You have successfully sign out.", app.Run("home", "menu signOutNavigation"));
        Assert.Null(Get(s => s.GetCustomer()));
        Assert.Null(Get(s => s.GetAddress()));
        // Sign-out empties the app's cart as well as its customer and address.
        Assert.Equal(0, MiroLia.Mobile.Droid.App.Container.Resolve<OrderService>().GetCartCount());

        app.Run("dialog OK");
        app.Run(PrintToCart);
        // With no customer stored, the same checkout asks for sign-in again.
        Assert.Contains("[LoginActivity]", app.Run("tap checkoutButton"));
    }

    [Fact]
    public void DeepLinkOpensTheAppAndReachesItWhileRunning()
    {
        using var app = new OnDevice();
        app.Start();
        // The link's query parameters become the logged link data, with +clicked_branch_link set
        // to true.
        var cold = app.Run("start HomeActivity data=mirolia://open?promo=SPRING");
        Assert.Contains("My Link Data: {\"promo\":\"SPRING\",\"+clicked_branch_link\":true}", cold);
        // Home is a single instance: a second link reaches it through OnNewIntent.
        var running = app.Run("start HomeActivity data=mirolia://open?promo=AUTUMN&ref=mail");
        Assert.Contains("My Link Data: {\"promo\":\"AUTUMN\",\"ref\":\"mail\",\"+clicked_branch_link\":true}", running);
        // Returning to Home by back carries no link, so nothing is logged again.
        Assert.DoesNotContain("My Link Data", app.Run("tap cartButton", "back"));
    }

    [Fact]
    public void StartWithoutLinkIsNoBranchLink()
    {
        using var app = new OnDevice();
        // A start without a link still logs link data, with only +clicked_branch_link set to
        // false.
        Assert.Contains("My Link Data: {\"+clicked_branch_link\":false}", app.ToHome());
    }

    [Fact]
    public void BranchActivityLogsEachKeyAndValue()
    {
        using var app = new OnDevice();
        app.Start();
        // The BranchData extra is JSON; each key is logged as "key : value".
        var log = app.Run("start BranchActivity BranchData={\"promo\":\"SPRING\",\"ref\":null,\"+clicked_branch_link\":true}");
        Assert.Contains("Branch initialization completed:", log);
        Assert.Contains("promo : SPRING", log);
        // A null value prints as nothing after the colon.
        Assert.Contains("ref : \n", log);
        // The boolean prints as .NET formats it, with a capital T.
        Assert.Contains("+clicked_branch_link : True", log);
    }
}
