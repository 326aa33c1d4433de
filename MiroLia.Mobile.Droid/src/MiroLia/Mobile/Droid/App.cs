using System;
using System.Net.Http;
using Autofac;
using MiroLia.Moblile.Shared;
using MiroLia.Moblile.Shared.ApiClients;
using MiroLia.Moblile.Shared.Services;

namespace MiroLia.Mobile.Droid
{
    /// <summary>
    /// Holds the app's Autofac container. Initialize builds a fresh one on every call, so each app
    /// start picks up the current API endpoint.
    /// </summary>
    public static class App
    {
        public static IContainer Container { get; private set; }

        // The shop's API; the MIROLIA_API_ENDPOINT setting overrides the local stand-in.
        public static string MiroLiaApiEndpoint
        {
            get
            {
                var endpoint = Environment.GetEnvironmentVariable("MIROLIA_API_ENDPOINT");
                return string.IsNullOrEmpty(endpoint) ? "http://127.0.0.1:5080/" : endpoint;
            }
        }

        public static void Initialize()
        {
            var builder = new ContainerBuilder();

            builder.RegisterInstance(new HttpClient { BaseAddress = new Uri(MiroLiaApiEndpoint) });
            builder.RegisterType<ApiClientBase>().As<IApiClientBase>();
            builder.RegisterType<Settings>().As<ISettings>().SingleInstance();

            builder.RegisterType<ReferenceDataService>();
            builder.RegisterType<CustomerService>();
            builder.RegisterType<OrderService>();
            builder.RegisterType<PhotoBlockService>();
            builder.RegisterType<CanvasService>();
            builder.RegisterType<FramedPrintService>();
            builder.RegisterType<GreetingCardService>();

            Container = builder.Build();
        }
    }
}
