/*
 * Serves HTTP endpoints under api/operations for reading complaints and interventions: pushpin
 * lists, detail records, indicators, and the client view of the stored operation settings.
 * Query-based endpoints first check the Operation permission on the hierarchy node named by the
 * query's EntityId, then pass the query to the complaint or intervention manager. Id-based
 * endpoints load the entities first and then check the permission on each distinct parent node.
 * Before entities are wrapped in client objects, the network intervention manager sets their type
 * and parent. Indicator results go back as the managers compute them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Lordetro.Em2s.Application.Authorization;
using Lordetro.Em2s.NetworkInterventions;
using FendaVia.Em2s;
using FendaVia.Influx.Execution;
using FendaVia.Influx.Hierarchies;
using FendaVia.Influx.Operation.Client;
using FendaVia.Influx.Security;

namespace FendaVia.Influx.Operation
{
    /// <summary>
    /// Provides access to operation data (complaints and interventions).
    /// </summary>
    [Route("api/operations")]
    [NewtonsoftJsonConvention]
    [ApiExplorerSettings(GroupName = "UrbanDrainage")]
    [Grant("ViewData")]
    public class OperationController : ControllerBase
    {
        /// <summary>
        /// Used directly only to read the settings singleton; the two entity managers below are
        /// resolved from it at construction.
        /// </summary>
        private readonly IExecutionEntityStore entityStore;
        private readonly IInterventionManager interventionManager;
        private readonly IComplaintManager complaintManager;
        private readonly INetworkInterventionBaseManager networkInterventionBaseManager;
        private readonly IAuthorizationChecker authorizationChecker;
        private readonly IHierarchyService hierarchyService;
        /// <summary>
        /// Default consructor.
        /// </summary>
        /// <param name="entityStore">Execution entity store.</param>
        public OperationController(IExecutionEntityStore entityStore, IAuthorizationChecker authorizationChecker, IHierarchyService hierarchyService, INetworkInterventionBaseManager networkInterventionBaseManager)
        {
            // The guards run before any field is assigned, and entityStore must pass first because
            // GetService is called on it below.
            entityStore.IsNotNull();
            authorizationChecker.IsNotNull();
            hierarchyService.IsNotNull();
            networkInterventionBaseManager.IsNotNull();

            this.entityStore = entityStore;
            // These two managers are not constructor parameters: they are taken from the store's
            // services and kept for the controller's lifetime.
            this.interventionManager = entityStore.GetService<IInterventionManager>();
            this.complaintManager = entityStore.GetService<IComplaintManager>();
            this.networkInterventionBaseManager = networkInterventionBaseManager;
            this.authorizationChecker = authorizationChecker;
            this.hierarchyService = hierarchyService;
        }

        /// <summary>
        /// Gets the Operation settings.
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [Route("configuration")]
        public ClientOperationSettings GetOperationConfiguration()
        {
            // Reads the single OperationSettings record from the store on every call and wraps it
            // in its client form.
            OperationSettings settings = this.entityStore.GetSingleton<OperationSettings>();
            return new ClientOperationSettings(settings);
        }

        /// <summary>
        /// Gets the pushpins for the specified operation query.
        /// </summary>
        /// <param name="query">A <see cref="OperationQuery"/>.</param>
        /// <returns></returns>
        [HttpPost]
        [Route("complaintspushpins")]
        public async Task<ActionResult<ICollection<ClientOperationPushpin>>> GetComplaintsPushpins([FromBody] OperationQuery query)
        {
            query.IsNotNull();

            // Requires query.EntityId to hold a value. The Operation permission is checked on that
            // hierarchy node, and a refusal returns 401 before any data is read.
            if (!await authorizationChecker.IsGrantedAsync(InfluxHierarchicalPermissions.Operation, new SecurableHierarchyNode(query.EntityId.Value)))
            {
                return Unauthorized();
            }

            List<ClientOperationPushpin> clientOperationPushpins = new List<ClientOperationPushpin>();

            // Set correct dates.
            query.Start = query.Start.TruncateMillisecond();
            // The truncated bounds are written back into the query object itself, so Find receives
            // the same trimmed Start and End.
            query.End = query.End.TruncateMillisecond();

            ICollection<Complaint> complaints = this.complaintManager.Find(query);

            foreach (var complaint in complaints)
            {
                // Type and parent are set on each complaint before it is wrapped, so each pushpin
                // is built from the enriched entity. A search with no matches yields an empty list
                // with 200.
                this.networkInterventionBaseManager.SetType(complaint);
                this.networkInterventionBaseManager.SetParent(complaint);

                clientOperationPushpins.Add(new ClientOperationPushpin(complaint));
            }

            return Ok(clientOperationPushpins);
        }

        /// <summary>
        /// Gets the pushpins for the specified operation query.
        /// </summary>
        /// <param name="query">A <see cref="OperationQuery"/>.</param>
        /// <returns></returns>
        [HttpPost]
        [Route("interventionspushpins")]
        public async Task<ActionResult<ICollection<ClientOperationPushpin>>> GetInterventionsPushpins([FromBody] OperationQuery query)
        {
            query.IsNotNull();

            // Same gate as the complaint pushpins: the permission on the query's EntityId node
            // decides, and no search runs when it is refused.
            if (!await authorizationChecker.IsGrantedAsync(InfluxHierarchicalPermissions.Operation, new SecurableHierarchyNode(query.EntityId.Value)))
            {
                return Unauthorized();
            }

            List<ClientOperationPushpin> clientOperationPushpins = new List<ClientOperationPushpin>();

            // Set correct dates.
            query.Start = query.Start.TruncateMillisecond();
            query.End = query.End.TruncateMillisecond();

            ICollection<Intervention> interventions = this.interventionManager.Find(query);

            foreach (var intervention in interventions)
            {
                // Each intervention is enriched one at a time here. The details endpoint instead
                // passes the whole array to SetType and SetParent in one call each.
                this.networkInterventionBaseManager.SetType(intervention);
                this.networkInterventionBaseManager.SetParent(intervention);
                clientOperationPushpins.Add(new ClientOperationPushpin(intervention));
            }

            return Ok(clientOperationPushpins);
        }

        /// <summary>
        /// Gets the intervention details for specified ids.
        /// </summary>
        /// <param name="ids">Array of <see cref="Guid"/></param>
        /// <returns></returns>
        [HttpPost]
        [Route("interventions")]
        public async Task<ActionResult<ClientInterventionDetails[]>> GetInterventionsDetails([FromBody] Guid[] ids)
        {
            ids.IsNotNull();
            ids.AsEnumerable().AllItemsAreNotNull();

            // ToArray materialises the result once, so the emptiness test, the parent scan and the
            // enrichment all work on the same set.
            var interventions = this.interventionManager.Find(ids).ToArray();

            // When nothing is found for the ids, an empty array is returned and no authorization
            // call is made.
            if (interventions.Length == 0)
            {
                return Ok(new ClientInterventionDetails[0]);
            }

            // Access is checked once per distinct ParentId. For example, five interventions under
            // two parents cost two permission checks. The first denied parent turns the whole
            // request into 401, so no partial result is returned.
            foreach (Guid parentId in interventions.Where(intervention => intervention.ParentId.HasValue).Select(intervention => intervention.ParentId.Value).Distinct())
            {
                if (!await this.authorizationChecker.IsGrantedAsync(InfluxHierarchicalPermissions.Operation, new SecurableHierarchyNode(parentId)))
                {
                    return Unauthorized();
                }
            }

            // Enrichment runs only after every parent check has passed, so a refused request does
            // no enrichment work.
            this.networkInterventionBaseManager.SetType(interventions);
            this.networkInterventionBaseManager.SetParent(interventions);

            var clients = interventions
                .Select(intervention =>
                {
                    // Each details object is built from an intervention that already has its type
                    // and parent set by the calls above.
                    return new ClientInterventionDetails(intervention);
                })
                .ToArray();

            return Ok(clients);
        }

        /// <summary>
        /// Gets the complaint details for specified ids.
        /// </summary>
        /// <param name="ids">Array of <see cref="Guid"/></param>
        /// <returns></returns>
        [HttpPost]
        [Route("complaints")]
        public async Task<ActionResult<ClientComplaintDetails[]>> GetComplaintsDetails([FromBody] Guid[] ids)
        {
            ids.IsNotNull();
            ids.AsEnumerable().AllItemsAreNotNull();

            // Materialised once, as for interventions, so the checks and enrichment below see the
            // same complaints.
            var complaints = this.complaintManager.Find(ids).ToArray();

            if (complaints.Length == 0)
            {
                return Ok(new ClientComplaintDetails[0]);
            }

            // One permission check per distinct parent node; any single denial rejects the whole
            // batch with 401.
            foreach (Guid parentId in complaints.Where(complaint => complaint.ParentId.HasValue).Select(complaint => complaint.ParentId.Value).Distinct())
            {
                if (!await this.authorizationChecker.IsGrantedAsync(InfluxHierarchicalPermissions.Operation, new SecurableHierarchyNode(parentId)))
                {
                    return Unauthorized();
                }
            }

            // Called with the whole array, and only after all parent checks have succeeded.
            this.networkInterventionBaseManager.SetType(complaints);
            this.networkInterventionBaseManager.SetParent(complaints);

            var clients = complaints
                .Select(complaint =>
                {
                    return new ClientComplaintDetails(complaint);
                })
                .ToArray();

            return Ok(clients);
        }

        /// <summary>
        /// Gets the indicators for the complaints that match the specified query.
        /// </summary>
        /// <param name="query">Operation query related to the complaints.</param>
        /// <returns></returns>
        [HttpPost]
        [Route("complaintsindicators")]
        public async Task<ActionResult<ICollection<ClientOperationIndicator>>> GetComplaintsIndicators([FromBody] OperationQuery query)
        {
            query.IsNotNull();
            
            // Unlike the pushpin endpoints, the indicator endpoints don't truncate Start and End;
            // the query reaches the manager as received.
            if (!await authorizationChecker.IsGrantedAsync(InfluxHierarchicalPermissions.Operation, new SecurableHierarchyNode(query.EntityId.Value)))
            {
                return Unauthorized();
            }
            
            // A null or empty Types array short-circuits to an empty result after the permission
            // check, without calling ComputeIndicators.
            if (query.Types == null || query.Types.Length == 0)
            {
                return Ok(new ClientOperationIndicator[0]);
            }

            var indicators = this.complaintManager.ComputeIndicators(query);

            return Ok(indicators);
        }

        /// <summary>
        /// Gets the indicators for the interventions that match the specified query.
        /// </summary>
        /// <param name="query">Operation query related to the intervetions.</param>
        /// <returns></returns>
        [HttpPost]
        [Route("interventionsindicators")]
        public async Task<ActionResult<ICollection<ClientOperationIndicator>>> GetInterventionsIndicators([FromBody] OperationQuery query)
        {
            query.IsNotNull();

            // Same permission gate on the query's EntityId node as the complaint indicators.
            if (!await authorizationChecker.IsGrantedAsync(InfluxHierarchicalPermissions.Operation, new SecurableHierarchyNode(query.EntityId.Value)))
            {
                return Unauthorized();
            }

            // With no types requested, the intervention manager is not consulted and an empty
            // array is returned.
            if (query.Types == null || query.Types.Length == 0)
            {
                return Ok(new ClientOperationIndicator[0]);
            }

            var indicators = this.interventionManager.ComputeIndicators(query);

            return Ok(indicators);
        }
    }
}
