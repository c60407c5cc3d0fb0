// The host's part: creates the Sysato builder, adds the mp application, registers its own
// providers, runs the dynamic form installer over its own types and maps the controllers.
using Moonlit.App;
using Sysato.AspNetCore;
using Sysato.AspNetCore.MP;
using Sysato.AspNetCore.MP.Example;
using Sysato.AspNetCore.MP.Modular;

var builder = WebApplication.CreateBuilder(args);
new SysatoBuilder(builder.Services).AddMPApplication(new MPTheme());
builder.Services.AddScoped<CityOptionProvider>();
builder.Services.AddScoped<NoticeDataSourceProvider>();
new DynamicFormTypeInstaller().Install(new ConfigureServicesContext(typeof(Program).Assembly));

var app = builder.Build();
app.MapControllers();
app.Run();
