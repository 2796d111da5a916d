/*
 * Sets up the ASP.NET Core host. It registers MVC with 2.1 compatibility and Swagger document
 * generation. It then builds the request pipeline: a developer exception page in Development, the
 * Swagger JSON and UI, and finally MVC routing to the controllers.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace norvoTec
{
    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        public void ConfigureServices(IServiceCollection services)
        {
            services.AddMvc().SetCompatibilityVersion(CompatibilityVersion.Version_2_1);

            services.AddSwaggerGen();
        }

        public void Configure(IApplicationBuilder app, IHostingEnvironment env)
        {
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }

            app.UseSwagger();
            app.UseSwaggerUI(c =>
            {
                // The UI loads the document that UseSwagger serves at this path.
                c.SwaggerEndpoint("/swagger/v1/swagger.json", "POS Frame API");
            });

            // MVC is added last, so the Swagger paths are handled by the middleware registered
            // before it.
            app.UseMvc();
        }
    }
}
