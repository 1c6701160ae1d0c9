namespace FendaVia.Influx.Operation {
    using System;
    
    
    /// <summary>
    ///   Classe de ressource fortement typée destinée, entre autres, à la consultation des chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class OperationResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal OperationResources() {
        }
        
        /// <summary>
        ///   Retourne l'instance de ResourceManager mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("FendaVia.Influx.Operation.OperationResources", typeof(OperationResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Remplace la propriété CurrentUICulture du thread actuel pour toutes
        ///   les recherches de ressources à l'aide de cette classe de ressource fortement typée.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connexion {0} terminée ({1} enregistrements, {2} millisecondes).
        /// </summary>
        internal static string AcquisitionFinished {
            get {
                return ResourceManager.GetString("AcquisitionFinished", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Erreur pendant les préparatifs de l&apos;acquisition: date de debut de l&apos;acquisition supérieure a la date actuelle. Acquisition annulee..
        /// </summary>
        internal static string AcquisitionStartTimeError {
            get {
                return ResourceManager.GetString("AcquisitionStartTimeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couleur.
        /// </summary>
        internal static string Color {
            get {
                return ResourceManager.GetString("Color", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réclamations.
        /// </summary>
        internal static string Complaints {
            get {
                return ResourceManager.GetString("Complaints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un groupe de réclamations &apos;{0}&apos; existe déjà..
        /// </summary>
        internal static string DuplicatedComplaintGroupName {
            get {
                return ResourceManager.GetString("DuplicatedComplaintGroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un type de réclamations &apos;{0}&apos; existe déjà..
        /// </summary>
        internal static string DuplicatedComplaintTypeName {
            get {
                return ResourceManager.GetString("DuplicatedComplaintTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un groupe d&apos;interventions &apos;{0}&apos; existe déjà..
        /// </summary>
        internal static string DuplicatedInterventionGroupName {
            get {
                return ResourceManager.GetString("DuplicatedInterventionGroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un type d&apos;intervention &apos;{0}&apos; existe déjà..
        /// </summary>
        internal static string DuplicatedInterventionTypeName {
            get {
                return ResourceManager.GetString("DuplicatedInterventionTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Activé.
        /// </summary>
        internal static string Enable {
            get {
                return ResourceManager.GetString("Enable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Entités.
        /// </summary>
        internal static string Entities {
            get {
                return ResourceManager.GetString("Entities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Des erreurs se sont produites pendant le processus d&apos;acquisition:.
        /// </summary>
        internal static string ErrorsOccuredDuringAcquisitionProcess {
            get {
                return ResourceManager.GetString("ErrorsOccuredDuringAcquisitionProcess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Non.
        /// </summary>
        internal static string False {
            get {
                return ResourceManager.GetString("False", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Le nom de l&apos;entité parente &apos;{0}&apos; géographique du secteur &apos;{1}&apos; ne doit pas être null ou vide..
        /// </summary>
        internal static string GeographicParentEntityResolver {
            get {
                return ResourceManager.GetString("GeographicParentEntityResolver", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Peu précise.
        /// </summary>
        internal static string GeoLocationAccuracyBad {
            get {
                return ResourceManager.GetString("GeoLocationAccuracyBad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de précision.
        /// </summary>
        internal static string GeoLocationAccuracyError {
            get {
                return ResourceManager.GetString("GeoLocationAccuracyError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Précis.
        /// </summary>
        internal static string GeoLocationAccuracyGood {
            get {
                return ResourceManager.GetString("GeoLocationAccuracyGood", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Peu précis.
        /// </summary>
        internal static string GeoLocationAccuracyMedium {
            get {
                return ResourceManager.GetString("GeoLocationAccuracyMedium", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Pas de Pours.
        /// </summary>
        internal static string GeoLocationAccuracyNone {
            get {
                return ResourceManager.GetString("GeoLocationAccuracyNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Inconnu.
        /// </summary>
        internal static string GeoLocationAccuracyUnknown {
            get {
                return ResourceManager.GetString("GeoLocationAccuracyUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Positionneur GIS par coordonnées.
        /// </summary>
        internal static string GisCoordinatesLocatorSettings {
            get {
                return ResourceManager.GetString("GisCoordinatesLocatorSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Un service de localisation en coordonnées est renseigné mais des valeurs pour les titres ou pour les noms de colonnes ne sont pas renseignées.
        /// </summary>
        internal static string GisCoordinatesLocatorSettingsValidatorErrorMessage {
            get {
                return ResourceManager.GetString("GisCoordinatesLocatorSettingsValidatorErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Interventions.
        /// </summary>
        internal static string Interventions {
            get {
                return ResourceManager.GetString("Interventions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Terminée.
        /// </summary>
        internal static string InterventionStatusClosed {
            get {
                return ResourceManager.GetString("InterventionStatusClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à En cours.
        /// </summary>
        internal static string InterventionStatusOnGoing {
            get {
                return ResourceManager.GetString("InterventionStatusOnGoing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Planifiée.
        /// </summary>
        internal static string InterventionStatusPlanned {
            get {
                return ResourceManager.GetString("InterventionStatusPlanned", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contrôle.
        /// </summary>
        internal static string InterventionTypeBranchControl {
            get {
                return ResourceManager.GetString("InterventionTypeBranchControl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Création.
        /// </summary>
        internal static string InterventionTypeBranchCreation {
            get {
                return ResourceManager.GetString("InterventionTypeBranchCreation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Curage.
        /// </summary>
        internal static string InterventionTypeBranchCurage {
            get {
                return ResourceManager.GetString("InterventionTypeBranchCurage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Diagnostic.
        /// </summary>
        internal static string InterventionTypeBranchDiagnosis {
            get {
                return ResourceManager.GetString("InterventionTypeBranchDiagnosis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réparation.
        /// </summary>
        internal static string InterventionTypeBranchRepairing {
            get {
                return ResourceManager.GetString("InterventionTypeBranchRepairing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Désencombrement.
        /// </summary>
        internal static string InterventionTypeBranchUnclogging {
            get {
                return ResourceManager.GetString("InterventionTypeBranchUnclogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Curage installation.
        /// </summary>
        internal static string InterventionTypeInstallationCurage {
            get {
                return ResourceManager.GetString("InterventionTypeInstallationCurage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Contrôle installation.
        /// </summary>
        internal static string InterventionTypeInstallationDiagnosis {
            get {
                return ResourceManager.GetString("InterventionTypeInstallationDiagnosis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Désencombrement installation.
        /// </summary>
        internal static string InterventionTypeInstallationUnclogging {
            get {
                return ResourceManager.GetString("InterventionTypeInstallationUnclogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Curage réseau.
        /// </summary>
        internal static string InterventionTypeNetworkCurage {
            get {
                return ResourceManager.GetString("InterventionTypeNetworkCurage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Diagnostic réseau.
        /// </summary>
        internal static string InterventionTypeNetworkDiagnosis {
            get {
                return ResourceManager.GetString("InterventionTypeNetworkDiagnosis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Désencombrement réseau.
        /// </summary>
        internal static string InterventionTypeNetworkUnclogging {
            get {
                return ResourceManager.GetString("InterventionTypeNetworkUnclogging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Visite réseau.
        /// </summary>
        internal static string InterventionTypeNetworkVisit {
            get {
                return ResourceManager.GetString("InterventionTypeNetworkVisit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Maintenance usine.
        /// </summary>
        internal static string InterventionTypePlantMaintenance {
            get {
                return ResourceManager.GetString("InterventionTypePlantMaintenance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Exploitation usine.
        /// </summary>
        internal static string InterventionTypePlantOperation {
            get {
                return ResourceManager.GetString("InterventionTypePlantOperation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Diagnostic station.
        /// </summary>
        internal static string InterventionTypeStationDiagnosis {
            get {
                return ResourceManager.GetString("InterventionTypeStationDiagnosis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Réparation station.
        /// </summary>
        internal static string InterventionTypeStationRepairing {
            get {
                return ResourceManager.GetString("InterventionTypeStationRepairing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type d&apos;entité de réclamation.
        /// </summary>
        internal static string LabelComplaintEntityType {
            get {
                return ResourceManager.GetString("LabelComplaintEntityType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type d&apos;entité d&apos;intervention.
        /// </summary>
        internal static string LabelInterventionEntityType {
            get {
                return ResourceManager.GetString("LabelInterventionEntityType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Connecteur d&apos;opération.
        /// </summary>
        internal static string LabelOperationConnector {
            get {
                return ResourceManager.GetString("LabelOperationConnector", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Couches.
        /// </summary>
        internal static string MapLayers {
            get {
                return ResourceManager.GetString("MapLayers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Nom.
        /// </summary>
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Opération.
        /// </summary>
        internal static string Operation {
            get {
                return ResourceManager.GetString("Operation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Colonne supplémentaire 1.
        /// </summary>
        internal static string OperationPropertyAdditionalColumn1 {
            get {
                return ResourceManager.GetString("OperationPropertyAdditionalColumn1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Colonne supplémentaire 2.
        /// </summary>
        internal static string OperationPropertyAdditionalColumn2 {
            get {
                return ResourceManager.GetString("OperationPropertyAdditionalColumn2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Colonne supplémentaire 3.
        /// </summary>
        internal static string OperationPropertyAdditionalColumn3 {
            get {
                return ResourceManager.GetString("OperationPropertyAdditionalColumn3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Adresse.
        /// </summary>
        internal static string OperationPropertyAddress {
            get {
                return ResourceManager.GetString("OperationPropertyAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Adresse.
        /// </summary>
        internal static string OperationPropertyAddressLine {
            get {
                return ResourceManager.GetString("OperationPropertyAddressLine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Ville.
        /// </summary>
        internal static string OperationPropertyCity {
            get {
                return ResourceManager.GetString("OperationPropertyCity", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Référence ville.
        /// </summary>
        internal static string OperationPropertyCityReference {
            get {
                return ResourceManager.GetString("OperationPropertyCityReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Référence client.
        /// </summary>
        internal static string OperationPropertyClientReference {
            get {
                return ResourceManager.GetString("OperationPropertyClientReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Commentaire.
        /// </summary>
        internal static string OperationPropertyComment {
            get {
                return ResourceManager.GetString("OperationPropertyComment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Référence du contrat.
        /// </summary>
        internal static string OperationPropertyContractReference {
            get {
                return ResourceManager.GetString("OperationPropertyContractReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date de création.
        /// </summary>
        internal static string OperationPropertyCreationDate {
            get {
                return ResourceManager.GetString("OperationPropertyCreationDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Branche.
        /// </summary>
        internal static string OperationPropertyDomain {
            get {
                return ResourceManager.GetString("OperationPropertyDomain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date de fin.
        /// </summary>
        internal static string OperationPropertyEndDate {
            get {
                return ResourceManager.GetString("OperationPropertyEndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Action prévue.
        /// </summary>
        internal static string OperationPropertyForecastedAction {
            get {
                return ResourceManager.GetString("OperationPropertyForecastedAction", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description de l&apos;action prévue.
        /// </summary>
        internal static string OperationPropertyForecastedActionDescription {
            get {
                return ResourceManager.GetString("OperationPropertyForecastedActionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date prévue de fin.
        /// </summary>
        internal static string OperationPropertyForecastedEndDate {
            get {
                return ResourceManager.GetString("OperationPropertyForecastedEndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date prévue de début.
        /// </summary>
        internal static string OperationPropertyForecastedStartDate {
            get {
                return ResourceManager.GetString("OperationPropertyForecastedStartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Précision de la géolocalisation.
        /// </summary>
        internal static string OperationPropertyGeoLocationAccuracy {
            get {
                return ResourceManager.GetString("OperationPropertyGeoLocationAccuracy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Id.
        /// </summary>
        internal static string OperationPropertyId {
            get {
                return ResourceManager.GetString("OperationPropertyId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Référence intervention.
        /// </summary>
        internal static string OperationPropertyInterventionReference {
            get {
                return ResourceManager.GetString("OperationPropertyInterventionReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Chaussée fermée.
        /// </summary>
        internal static string OperationPropertyIsStreetClosed {
            get {
                return ResourceManager.GetString("OperationPropertyIsStreetClosed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Latitude.
        /// </summary>
        internal static string OperationPropertyLatitude {
            get {
                return ResourceManager.GetString("OperationPropertyLatitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Longitude.
        /// </summary>
        internal static string OperationPropertyLongitude {
            get {
                return ResourceManager.GetString("OperationPropertyLongitude", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Parent.
        /// </summary>
        internal static string OperationPropertyParent {
            get {
                return ResourceManager.GetString("OperationPropertyParent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Code postal.
        /// </summary>
        internal static string OperationPropertyPostCode {
            get {
                return ResourceManager.GetString("OperationPropertyPostCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Priorité.
        /// </summary>
        internal static string OperationPropertyPriority {
            get {
                return ResourceManager.GetString("OperationPropertyPriority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date réelle de fin.
        /// </summary>
        internal static string OperationPropertyRealizationEndDate {
            get {
                return ResourceManager.GetString("OperationPropertyRealizationEndDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date réelle de début.
        /// </summary>
        internal static string OperationPropertyRealizationStartDate {
            get {
                return ResourceManager.GetString("OperationPropertyRealizationStartDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Description de l&apos;action réalisée.
        /// </summary>
        internal static string OperationPropertyRealizedActionDescription {
            get {
                return ResourceManager.GetString("OperationPropertyRealizedActionDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Référence de la demande.
        /// </summary>
        internal static string OperationPropertyRequestReference {
            get {
                return ResourceManager.GetString("OperationPropertyRequestReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Etat.
        /// </summary>
        internal static string OperationPropertyStatus {
            get {
                return ResourceManager.GetString("OperationPropertyStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Système.
        /// </summary>
        internal static string OperationPropertySystem {
            get {
                return ResourceManager.GetString("OperationPropertySystem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type.
        /// </summary>
        internal static string OperationPropertyTypeName {
            get {
                return ResourceManager.GetString("OperationPropertyTypeName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Date de mise à jour.
        /// </summary>
        internal static string OperationPropertyUpdateTime {
            get {
                return ResourceManager.GetString("OperationPropertyUpdateTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Paramétrage des &quot;Opérations&quot; du paquet d&apos;influx &quot;{0}&quot;.
        /// </summary>
        internal static string OperationSettings {
            get {
                return ResourceManager.GetString("OperationSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Haute.
        /// </summary>
        internal static string PriorityHigh {
            get {
                return ResourceManager.GetString("PriorityHigh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Basse.
        /// </summary>
        internal static string PriorityLow {
            get {
                return ResourceManager.GetString("PriorityLow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Normale.
        /// </summary>
        internal static string PriorityNormal {
            get {
                return ResourceManager.GetString("PriorityNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type de punaise.
        /// </summary>
        internal static string PushpinType {
            get {
                return ResourceManager.GetString("PushpinType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Démarrage de la connexion influx &quot;{0}&quot;.
        /// </summary>
        internal static string StartingAcquisitionOf {
            get {
                return ResourceManager.GetString("StartingAcquisitionOf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Oui.
        /// </summary>
        internal static string True {
            get {
                return ResourceManager.GetString("True", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Type.
        /// </summary>
        internal static string Type {
            get {
                return ResourceManager.GetString("Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Types.
        /// </summary>
        internal static string Types {
            get {
                return ResourceManager.GetString("Types", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Recherche une chaîne localisée semblable à Des avertissements se sont produits pendant le processus d&apos;acquisition:.
        /// </summary>
        internal static string WarningsOccuredDuringAcquisitionProcess {
            get {
                return ResourceManager.GetString("WarningsOccuredDuringAcquisitionProcess", resourceCulture);
            }
        }
    }
}
