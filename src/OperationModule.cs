namespace FendaVia.Influx.Operation
{
	using System;
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using Execution;
	using Microsoft.AspNetCore.Mvc;
	using Microsoft.Extensions.DependencyInjection;
	using Operation.Connectors;
	using FendaVia.Em2s;
	using FendaVia.Em2s.Configuration;
	using FendaVia.Em2s.Data.Sql;
	using FendaVia.Em2s.Execution;
	using FendaVia.Em2s.Metadata;
	using FendaVia.Em2s.Runtime;
	using FendaVia.Influx.Module;
	using Lordetro.Em2s.Application.BuildingBlocks.Modularity;
	using Lordetro.Em2s.Application.Configurator;
	using Lordetro.Em2s.Configuration.Services;
	using Lordetro.Em2s.NetworkInterventions;
	using Lordetro.Em2s.NetworkInterventions.Connectors;
	using Lordetro.Em2s.NetworkInterventions.GisApi;
	using Lordetro.Em2s.NetworkInterventions.Sql;

	[ModuleDependency(typeof(InfluxCoreModule))]
	[ExcludeFromCodeCoverage]
	public class OperationModule : InfluxModule
	{
		/// <summary>
		/// One trace source is shared by the module and both connector tasks.
		/// </summary>
		private static readonly TraceSource TraceSourceValue = TraceSourceExtensions.Create<OperationModule>();

		internal static TraceSource TraceSource => TraceSourceValue;

		public override void Setup(ConfigurationApplicationModuleSetup setup)
		{
			base.Setup(setup);
			setup.RegisterConfigurationVersionValidator<GisCoordinatesLocatorSettingsValidator>();
		}

		public override void Setup(ExecutionApplicationModuleSetup setup)
		{
			base.Setup(setup);

			// These managers resolve through the entity store, which is how ComplaintManager and
			// the controller obtain them. The SQL repository takes the connection string named by
			// Consts.ConnectionStringName from the environment configuration.
			setup
				.RegisterEntityStoreService<IGisApiServiceClientFactory, GeoConceptApiServiceClientFactory>()
				.RegisterEntityStoreService<IInterventionManager, InterventionManager>()
				.RegisterEntityStoreService<IComplaintManager, ComplaintManager>()
				.RegisterEntityStoreService<INetworkInterventionBaseManager, NetworkInterventionBaseManager>()
				.RegisterEntityStoreService<IGeographicAreaFilterManager, GeographicAreaFilterManager>()
				.RegisterEntityStoreService<IComputeOperationManager, ComputeOperationManager>()
				.AddNetworkInterventions()
				.UseSqlNetworkInterventionsRepository(options =>
					options.ConnectionString = SqlConfiguration.GetConnectionString(
						Consts.ConnectionStringName,
						InfluxEnvironment.ConfigurationRoot));
		}

		/// <summary>
		/// Runs in the configuration application, not at execution start; the default types go into
		/// the current configuration version.
		/// </summary>
		public override void Started(IConfigurationApplicationModuleStartedContext context)
		{
			base.Started(context);
			CreateDefaultInterventionAndComplaintTypes(context);
		}

		/// <summary>
		/// Tasks are scheduled from the connectors in the entity store at the moment the execution
		/// application starts.
		/// </summary>
		public override void Starting(IExecutionApplicationModuleStartingContext context)
		{
			base.Starting(context);
			this.ScheduleTasks(context);
		}

		protected override void OnConfigurePipeline(ApplicationPipelineConfigurationContext context)
		{
			base.OnConfigurePipeline(context);

			context.ApplicationBuilder.ApplicationServices.GetRequiredService<IEntitiesIconCssClassContainer>()
				.RegisterIconCssClass(typeof(InterventionsConnector), "far fa-link");
		}

		protected override void OnConfigureMvc(IMvcBuilder builder)
		{
			base.OnConfigureMvc(builder);
			// Adds this assembly so MVC discovers OperationController.
			builder.AddApplicationPart(typeof(OperationModule).Assembly);
		}

		protected override void OnInitialize(RuntimeInitializationContext context)
		{
			base.OnInitialize(context);

			context.Features
				.Configurator(options =>
				{
					// Types must be registered here for the configurator to handle them.
					// OperationSettings is a singleton entity, which GetSingleton in the
					// controller relies on.
					options
						.RegisterObjectEntitiesFromAssembly(GetType().Assembly)
						.RegisterSingletonEntity<OperationSettings>()
						.RegisterObject<InterventionGroup>()
						.RegisterObject<ComplaintGroup>()
						.RegisterObject<PushpinEntityType>()
						.RegisterObject<InterventionEntityType>()
						.RegisterObject<ComplaintEntityType>()
						.RegisterObject<ComplaintsConnector>()
						.RegisterObject<InterventionsConnector>()
						.RegisterObject<ComplaintTextFileProvider>()
						.RegisterObject<InterventionTextFileProvider>()
						.RegisterObject<FendaVia.Em2s.Data.Text.TextFileFieldIndex>()
						.RegisterObject<FendaVia.Em2s.Data.Text.TextFileFieldName>()
						.RegisterObject<ComplaintTextFileFieldMapping>()
						.RegisterObject<InterventionTextFileFieldMapping>()
						.RegisterObject<ComplaintsConnectorValidator>()
						.RegisterObject<InterventionsConnectorValidator>()
						.RegisterObject<GisCoordinatesLocatorSettings>()
						.RegisterObject<GeographicParentEntityResolver>()
						.RegisterConfiguratorTreeBuilder<OperationConfigurationTreeServiceBuilder>();
				});
		}

		private static void CreateDefaultInterventionAndComplaintTypes(IConfigurationApplicationModuleStartedContext context)
		{
			IModelMetadata modelMetadata = context.GetService<IModelMetadata>();
			// Changes are saved once, after all default types are passed, and then the repository
			// is disposed.
			using (IConfigurationRepository repository = context.Application.RepositoriesFactory.CreateConfigurationRepositoryFromCurrentVersion())
			{
				// The ids are fixed literals, so each default type keeps the same identity on
				// every startup and installation; editing one gives a type with a different
				// identity. Letter case does not change the parsed Guid.
				OperationTypesConfigurationHelper.CreateDefaultInterventionTypes(repository, modelMetadata,
					new InterventionEntityType(OperationResources.InterventionTypeInstallationCurage) { Id = Guid.Parse("871c66d8-3ab8-4c37-8e35-3ddc9d26fb98") },
					new InterventionEntityType(OperationResources.InterventionTypeNetworkCurage) { Id = Guid.Parse("dbe5ce28-2202-4c2e-a853-102f84eeee33") },
					new InterventionEntityType(OperationResources.InterventionTypeInstallationUnclogging) { Id = Guid.Parse("4a7bf5e1-b70d-42e1-b165-65b2c34f1db4") },
					new InterventionEntityType(OperationResources.InterventionTypeNetworkUnclogging) { Id = Guid.Parse("891bd25e-1390-4a6a-901e-975b39fd33ab") },
					new InterventionEntityType(OperationResources.InterventionTypeInstallationDiagnosis) {Id = Guid.Parse("D4D3CAB8-FC7E-4EFE-858B-BB3DC8B9FB03")},
					new InterventionEntityType(OperationResources.InterventionTypeNetworkDiagnosis) { Id = Guid.Parse("399B00F1-B115-4ADD-A2C3-8E7A48A0C18A") },
					new InterventionEntityType(OperationResources.InterventionTypeBranchCurage) { Id = Guid.Parse("1FA60E30-515C-4489-AAF6-2DBAEFF30645") },
					new InterventionEntityType(OperationResources.InterventionTypeBranchUnclogging) { Id = Guid.Parse("43A685EE-9DC0-460C-9C49-27F3DEECA549") },
					new InterventionEntityType(OperationResources.InterventionTypeBranchDiagnosis) { Id = Guid.Parse("D94132FF-8EB6-4647-BEC2-005E6E2A9BA5") },
					new InterventionEntityType(OperationResources.InterventionTypeStationDiagnosis) { Id = Guid.Parse("CD4563CF-52E9-49B5-A826-5EA3FD719FD6") },
					new InterventionEntityType(OperationResources.InterventionTypeStationRepairing) { Id = Guid.Parse("629C206F-2A28-42B8-A48E-554E2B3B6964") },
					new InterventionEntityType(OperationResources.InterventionTypePlantOperation) { Id = Guid.Parse("329E8D25-BD02-4968-8D55-9A9D82B38093") },
					new InterventionEntityType(OperationResources.InterventionTypePlantMaintenance) { Id = Guid.Parse("538BAF5E-584F-4018-917B-E19A1DC9420B") },
					new InterventionEntityType(OperationResources.InterventionTypeBranchCreation) { Id = Guid.Parse("B2F72F4A-BB9E-4CF8-85D2-5323B6CBB70D") },
					new InterventionEntityType(OperationResources.InterventionTypeBranchControl) { Id = Guid.Parse("183D1D49-D402-420B-ABC7-C0DE87DED968") },
					new InterventionEntityType(OperationResources.InterventionTypeBranchRepairing) { Id = Guid.Parse("4FE490C1-AD31-4F8F-99EC-2770BB56BF8B") },
					new InterventionEntityType(OperationResources.InterventionTypeNetworkVisit) { Id = Guid.Parse("7FE7AF71-2ED0-444E-BEF0-6D0DB6903FAD") });
				repository.SaveChanges();
			}
		}

		private void ScheduleTasks(IExecutionApplicationModuleStartingContext context)
		{
			ITaskRegistrationService taskRegistrationService = context.GetService<ITaskRegistrationService>();
			INetworkInterventionsManager interventionsManager = context.GetService<INetworkInterventionsManager>();

			// SCHEDULE INTERVENTIONS CONNECTORS
			foreach (InterventionsConnector connector in context.EntityStore.GetEntities<InterventionsConnector>().Where(connector => connector.Scheduler?.Enable ?? false))
			{
				var task = new InterventionConnectorTask(connector, interventionsManager);
				ScheduledTaskOptions schedulerOptions = connector.Scheduler.BuildOptions();
				ScheduledTaskTriggerConfiguration scheduledTaskTriggerConfiguration =
					connector.Scheduler.Triggers.OfType<ScheduledTaskTriggerConfiguration>().SingleOrDefault();
				if (scheduledTaskTriggerConfiguration == null)
				{
					throw new InvalidOperationException("No valid scheduler trigger configuration.");
				}

				// The trigger period sets the schedule. Startup and concurrency flags come from
				// the connector's options, and missed periods are not skipped.
				TaskConfiguration taskConfiguration = new(scheduledTaskTriggerConfiguration.Period.ParseSchedulerConfiguration())
				{
					RunImmediatelyAfterStartup = schedulerOptions.RunImmediatelyAfterStartup,
					AllowConcurrentExecution = schedulerOptions.AllowConcurrentExecution,
					SkipNonExecutedPeriodicActions = false
				};
				// The task is registered under the connector name, so that name identifies it.
				taskRegistrationService.RegisterTask(connector.Name, task, taskConfiguration);
			}

			// SCHEDULE COMPLAINTS CONNECTORS
			foreach (ComplaintsConnector connector in context.EntityStore.GetEntities<ComplaintsConnector>().Where(connector => connector.Scheduler?.Enable ?? false))
			{
				// Complaint tasks share the same INetworkInterventionsManager as intervention
				// tasks.
				var task = new ComplaintConnectorTask(connector, interventionsManager);
				ScheduledTaskOptions schedulerOptions = connector.Scheduler.BuildOptions();
				ScheduledTaskTriggerConfiguration scheduledTaskTriggerConfiguration =
					connector.Scheduler.Triggers.OfType<ScheduledTaskTriggerConfiguration>().SingleOrDefault();
				if (scheduledTaskTriggerConfiguration == null)
				{
					throw new InvalidOperationException("No valid scheduler trigger configuration.");
				}

				TaskConfiguration taskConfiguration = new(scheduledTaskTriggerConfiguration.Period.ParseSchedulerConfiguration())
				{
					RunImmediatelyAfterStartup = schedulerOptions.RunImmediatelyAfterStartup,
					AllowConcurrentExecution = schedulerOptions.AllowConcurrentExecution,
					SkipNonExecutedPeriodicActions = false
				};
				taskRegistrationService.RegisterTask(connector.Name, task, taskConfiguration);
			}
		}
	}
}
