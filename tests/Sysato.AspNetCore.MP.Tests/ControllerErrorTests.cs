/*
 * Checks the exceptions the three alias-taking controllers raise for an alias that names no type
 * or a type that is no provider, without starting a host.
 */
using Moonlit;
using Sysato.AspNetCore.MP.Controllers;
using Sysato.AspNetCore.MP.Example;

namespace Sysato.AspNetCore.MP.Tests;

public class ControllerErrorTests
{
    [Fact]
    public async Task An_unknown_alias_throws()
    {
        await Assert.ThrowsAsync<MoonlitValidationException>(() => new DataOptionController(null).GetById("NoSuchAlias", null));
        // Unlike the other two, the data source controller is expected to throw
        // ArgumentNullException for an unknown alias.
        await Assert.ThrowsAsync<ArgumentNullException>(() => new DataSourceController().GetById("NoSuchAlias"));
        Assert.Throws<MoonlitValidationException>(() =>
            new FormController(null).GetFormMetadata(new FormController.GetFormInput { FormType = "NoSuchAlias" }));
    }

    [Fact]
    public async Task An_alias_of_a_type_that_is_no_provider_throws()
    {
        var alias = typeof(Member).FullName;

        await Assert.ThrowsAsync<MoonlitValidationException>(() => new DataOptionController(null).GetById(alias, null));
        await Assert.ThrowsAsync<MoonlitValidationException>(() => new DataSourceController().GetById(alias));
    }
}
