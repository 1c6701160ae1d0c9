/*
 * Turns a set of network interventions into one count indicator per distinct type id requested by
 * the query. Compute tallies interventions by TypeId, BuildResults makes a zero-valued indicator
 * for each requested type by loading its entity from the store, and SetResults left-joins the
 * tallies onto those placeholders so requested types without interventions keep zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lordetro.Em2s.NetworkInterventions;
using Lordetro.Em2s.NetworkInterventions.Entities;
using FendaVia.Em2s;
using FendaVia.Em2s.Execution;
using FendaVia.Influx.Operation.Client;

namespace FendaVia.Influx.Operation
{
    public class ComputeOperationManager: IComputeOperationManager
    {
        private readonly IEntityStore entityStore;

        public ComputeOperationManager(IEntityStore entityStore)
        {
            this.entityStore = entityStore;
        }
        /// <summary>
        /// Counts the network interventions per type and returns one operation indicator for each type of the query
        /// </summary>
        public ICollection<ClientOperationIndicator> Compute(ICollection<NetworkInterventionBase> interventions, OperationQuery query)
        {
            // TypeId becomes the key, so three interventions of type A and one of type B give {A:
            // 3, B: 1}.
            var operationGroups = interventions.GroupBy(c => c.TypeId).ToDictionary(g => g.Key, g => g.Count());
            ICollection<ClientOperationIndicatorResult> clientOperationIndicatorResult = BuildResults(query);
            clientOperationIndicatorResult = SetResults(clientOperationIndicatorResult, operationGroups);

            return clientOperationIndicatorResult.Select(x => x.Indicator).ToCollection();
        }        

        /// <summary>
        /// Pairs a requested type id with its indicator so SetResults can join on the id.
        /// </summary>
        class ClientOperationIndicatorResult
        {
            public Guid Id { get; set; }
            public ClientOperationIndicator Indicator { get; set; }
        }

        private ICollection<ClientOperationIndicatorResult> BuildResults(OperationQuery query)
        {
            // Distinct collapses repeated ids in the query, so each type yields one indicator, in
            // first-seen order.
            return query.Types.Distinct()
                .Select(typeId => new ClientOperationIndicatorResult()
                {
                    Id = typeId,
                    Indicator = new ClientOperationIndicator(
                            new ClientNetworkInterventionsEntityType(this.entityStore.GetEntity<NetworkInterventionsEntityTypeBase>(typeId)), 0)
                })
                .ToCollection();
        }

        private ICollection<ClientOperationIndicatorResult> SetResults(ICollection<ClientOperationIndicatorResult> clientOperationIndicatorResult, Dictionary<Guid, int> operationGroups)
        {
            // GroupJoin with DefaultIfEmpty makes a left outer join, and dictionary keys are
            // unique, so each requested type yields exactly one result: with query types [A, C]
            // and tallies {A: 3, B: 1}, A gets 3, C gets the default pair whose Value is 0, and B,
            // not requested, is dropped.
            return clientOperationIndicatorResult
                .GroupJoin(operationGroups, result => result.Id, operationGroup => operationGroup.Key,
                (result, operationGroup) => new { result, operationGroup })
                .SelectMany(resultList => resultList.operationGroup.DefaultIfEmpty(),
                (resultList, r) => new ClientOperationIndicatorResult()
                {
                    Id = resultList.result.Id,
                    Indicator = new ClientOperationIndicator(resultList.result.Indicator.Type, r.Value)
                })
                .ToCollection();
        }
    }
}
