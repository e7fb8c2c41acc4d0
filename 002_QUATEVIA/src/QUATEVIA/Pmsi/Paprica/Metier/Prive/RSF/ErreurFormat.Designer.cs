namespace Quatevia.Pmsi.Paprica.Metier.Prive.RSF {
    /// <summary>
    ///   Une classe de ressource fortement typée destinée, entre autres choses, à rechercher les chaînes localisées.
    /// </summary>
    // Cette classe a été générée automatiquement par la classe StronglyTypedResourceBuilder
    // à l'aide d'un outil, tel que ResGen ou Visual Studio.
    // Pour ajouter ou supprimer un membre, modifiez votre fichier .ResX, puis réexécutez ResGen
    // avec l'option /str ou régénérez votre projet VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class ErreurFormat {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ErreurFormat() {
        }
        
        /// <summary>
        ///   Retourne le ResourceManager, instance mise en cache utilisée par cette classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Quatevia.Pmsi.Paprica.Metier.Prive.RSF.ErreurFormat", typeof(ErreurFormat).Assembly);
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
        
        internal static string ERR_AGE_ERRONE {
            get {
                return ResourceManager.GetString("ERR_AGE_ERRONE", resourceCulture);
            }
        }
        
        internal static string ERR_B_AVEC_MAUV_CPC {
            get {
                return ResourceManager.GetString("ERR_B_AVEC_MAUV_CPC", resourceCulture);
            }
        }
        
        internal static string ERR_C_AVEC_MAUV_CPC {
            get {
                return ResourceManager.GetString("ERR_C_AVEC_MAUV_CPC", resourceCulture);
            }
        }
        
        internal static string ERR_COHER_AB_TOTAL_BR {
            get {
                return ResourceManager.GetString("ERR_COHER_AB_TOTAL_BR", resourceCulture);
            }
        }
        
        internal static string ERR_COHER_AB_TOTAL_FACT {
            get {
                return ResourceManager.GetString("ERR_COHER_AB_TOTAL_FACT", resourceCulture);
            }
        }
        
        internal static string ERR_COHER_AB_TOTAL_REMB {
            get {
                return ResourceManager.GetString("ERR_COHER_AB_TOTAL_REMB", resourceCulture);
            }
        }
        
        internal static string ERR_COHER_AC_TOTAL_FACT {
            get {
                return ResourceManager.GetString("ERR_COHER_AC_TOTAL_FACT", resourceCulture);
            }
        }
        
        internal static string ERR_COHER_AC_TOTAL_REMB {
            get {
                return ResourceManager.GetString("ERR_COHER_AC_TOTAL_REMB", resourceCulture);
            }
        }
        
        internal static string ERR_DIFF_BR_CALCUL {
            get {
                return ResourceManager.GetString("ERR_DIFF_BR_CALCUL", resourceCulture);
            }
        }
        
        internal static string ERR_DIFF_MR_CALCUL {
            get {
                return ResourceManager.GetString("ERR_DIFF_MR_CALCUL", resourceCulture);
            }
        }
        
        internal static string ERR_FACTURE_ANNULATION {
            get {
                return ResourceManager.GetString("ERR_FACTURE_ANNULATION", resourceCulture);
            }
        }
        
        internal static string ERR_FACTURE_NULLE {
            get {
                return ResourceManager.GetString("ERR_FACTURE_NULLE", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_ACTIVITE {
            get {
                return ResourceManager.GetString("ERR_FMT_ACTIVITE", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_ASSOC {
            get {
                return ResourceManager.GetString("ERR_FMT_ASSOC", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_CCAM {
            get {
                return ResourceManager.GetString("ERR_FMT_CCAM", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_CLE_IMMAT {
            get {
                return ResourceManager.GetString("ERR_FMT_CLE_IMMAT", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_COD_ACTE {
            get {
                return ResourceManager.GetString("ERR_FMT_COD_ACTE", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_COD_CIV {
            get {
                return ResourceManager.GetString("ERR_FMT_COD_CIV", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_COD_LPP {
            get {
                return ResourceManager.GetString("ERR_FMT_COD_LPP", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_COD_PRISE_CHARGE {
            get {
                return ResourceManager.GetString("ERR_FMT_COD_PRISE_CHARGE", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_COD_REMB_EXC {
            get {
                return ResourceManager.GetString("ERR_FMT_COD_REMB_EXC", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_COD_UCD {
            get {
                return ResourceManager.GetString("ERR_FMT_COD_UCD", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_COEF {
            get {
                return ResourceManager.GetString("ERR_FMT_COEF", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_COEF_FRACT {
            get {
                return ResourceManager.GetString("ERR_FMT_COEF_FRACT", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_COEF_MCO {
            get {
                return ResourceManager.GetString("ERR_FMT_COEF_MCO", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_CPC {
            get {
                return ResourceManager.GetString("ERR_FMT_CPC", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DAT_ACTE {
            get {
                return ResourceManager.GetString("ERR_FMT_DAT_ACTE", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DATDEB_SEJOUR {
            get {
                return ResourceManager.GetString("ERR_FMT_DATDEB_SEJOUR", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DATENT {
            get {
                return ResourceManager.GetString("ERR_FMT_DATENT", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DATFIN_SEJOUR {
            get {
                return ResourceManager.GetString("ERR_FMT_DATFIN_SEJOUR", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DATNAISS {
            get {
                return ResourceManager.GetString("ERR_FMT_DATNAISS", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DATSOR {
            get {
                return ResourceManager.GetString("ERR_FMT_DATSOR", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT1 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT1", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT10 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT10", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT11 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT11", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT12 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT12", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT13 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT13", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT14 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT14", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT15 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT15", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT16 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT16", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT2 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT2", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT3 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT3", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT4 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT4", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT5 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT5", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT6 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT6", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT7 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT7", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT8 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT8", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DENT9 {
            get {
                return ResourceManager.GetString("ERR_FMT_DENT9", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DMT {
            get {
                return ResourceManager.GetString("ERR_FMT_DMT", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_DNBR {
            get {
                return ResourceManager.GetString("ERR_FMT_DNBR", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_ETAB {
            get {
                return ResourceManager.GetString("ERR_FMT_ETAB", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_ETAT_LIQUID {
            get {
                return ResourceManager.GetString("ERR_FMT_ETAT_LIQUID", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_EXT_DOC {
            get {
                return ResourceManager.GetString("ERR_FMT_EXT_DOC", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_GD_REG {
            get {
                return ResourceManager.GetString("ERR_FMT_GD_REG", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_IMMAT {
            get {
                return ResourceManager.GetString("ERR_FMT_IMMAT", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_JUSTIF_EXO_TM {
            get {
                return ResourceManager.GetString("ERR_FMT_JUSTIF_EXO_TM", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_MBR {
            get {
                return ResourceManager.GetString("ERR_FMT_MBR", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_MOD1 {
            get {
                return ResourceManager.GetString("ERR_FMT_MOD1", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_MOD2 {
            get {
                return ResourceManager.GetString("ERR_FMT_MOD2", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_MOD3 {
            get {
                return ResourceManager.GetString("ERR_FMT_MOD3", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_MOD4 {
            get {
                return ResourceManager.GetString("ERR_FMT_MOD4", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_MONT_HON {
            get {
                return ResourceManager.GetString("ERR_FMT_MONT_HON", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_MONT_REMB {
            get {
                return ResourceManager.GetString("ERR_FMT_MONT_REMB", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_MONT_REMB_AMC {
            get {
                return ResourceManager.GetString("ERR_FMT_MONT_REMB_AMC", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_MONT_REMB_NOEMIE {
            get {
                return ResourceManager.GetString("ERR_FMT_MONT_REMB_NOEMIE", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_MONT_TOT_DEP {
            get {
                return ResourceManager.GetString("ERR_FMT_MONT_TOT_DEP", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_MONT_TOT_ECART_INDEM {
            get {
                return ResourceManager.GetString("ERR_FMT_MONT_TOT_ECART_INDEM", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_MONT_UNIT_ECART_INDEM {
            get {
                return ResourceManager.GetString("ERR_FMT_MONT_UNIT_ECART_INDEM", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_MT {
            get {
                return ResourceManager.GetString("ERR_FMT_MT", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_NAT_OP_REC_NOEMIE {
            get {
                return ResourceManager.GetString("ERR_FMT_NAT_OP_REC_NOEMIE", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_NATURE_OP {
            get {
                return ResourceManager.GetString("ERR_FMT_NATURE_OP", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_NUM_ENT {
            get {
                return ResourceManager.GetString("ERR_FMT_NUM_ENT", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_NUM_FAC {
            get {
                return ResourceManager.GetString("ERR_FMT_NUM_FAC", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_NUM_FINESS_GEO {
            get {
                return ResourceManager.GetString("ERR_FMT_NUM_FINESS_GEO", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_NUM_FINESS_JUR {
            get {
                return ResourceManager.GetString("ERR_FMT_NUM_FINESS_JUR", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_PHASE {
            get {
                return ResourceManager.GetString("ERR_FMT_PHASE", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_PRIX_ACHAT_UNIT {
            get {
                return ResourceManager.GetString("ERR_FMT_PRIX_ACHAT_UNIT", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_PRIX_UNI {
            get {
                return ResourceManager.GetString("ERR_FMT_PRIX_UNI", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_QTE {
            get {
                return ResourceManager.GetString("ERR_FMT_QTE", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_RANG {
            get {
                return ResourceManager.GetString("ERR_FMT_RANG", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_RANG_NAISS {
            get {
                return ResourceManager.GetString("ERR_FMT_RANG_NAISS", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_SEXE {
            get {
                return ResourceManager.GetString("ERR_FMT_SEXE", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_TAR_REF_LPP {
            get {
                return ResourceManager.GetString("ERR_FMT_TAR_REF_LPP", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_TOT_BASE_REMB_PH {
            get {
                return ResourceManager.GetString("ERR_FMT_TOT_BASE_REMB_PH", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_TOT_FACT {
            get {
                return ResourceManager.GetString("ERR_FMT_TOT_FACT", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_TOT_FACT_PH {
            get {
                return ResourceManager.GetString("ERR_FMT_TOT_FACT_PH", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_TOT_HON_FACT {
            get {
                return ResourceManager.GetString("ERR_FMT_TOT_HON_FACT", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_TOT_HON_REMB {
            get {
                return ResourceManager.GetString("ERR_FMT_TOT_HON_REMB", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_TOT_PART_ASS {
            get {
                return ResourceManager.GetString("ERR_FMT_TOT_PART_ASS", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_TOT_REMB_OC_HONO {
            get {
                return ResourceManager.GetString("ERR_FMT_TOT_REMB_OC_HONO", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_TOT_REMB_OC_PH {
            get {
                return ResourceManager.GetString("ERR_FMT_TOT_REMB_OC_PH", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_TOT_REMB_PH {
            get {
                return ResourceManager.GetString("ERR_FMT_TOT_REMB_PH", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_TX_REMB {
            get {
                return ResourceManager.GetString("ERR_FMT_TX_REMB", resourceCulture);
            }
        }
        
        internal static string ERR_FMT_TYP_CONTRAT_AMC {
            get {
                return ResourceManager.GetString("ERR_FMT_TYP_CONTRAT_AMC", resourceCulture);
            }
        }
        
        internal static string ERR_PAS_DE_A {
            get {
                return ResourceManager.GetString("ERR_PAS_DE_A", resourceCulture);
            }
        }
        
        internal static string ERR_RSF_SANS_SEJ {
            get {
                return ResourceManager.GetString("ERR_RSF_SANS_SEJ", resourceCulture);
            }
        }
        
        internal static string ERR_RSFA_DOUBLON {
            get {
                return ResourceManager.GetString("ERR_RSFA_DOUBLON", resourceCulture);
            }
        }
        
        internal static string ERR_RSFA_LONG {
            get {
                return ResourceManager.GetString("ERR_RSFA_LONG", resourceCulture);
            }
        }
        
        internal static string ERR_RSFB_LONG {
            get {
                return ResourceManager.GetString("ERR_RSFB_LONG", resourceCulture);
            }
        }
        
        internal static string ERR_RSFC_LONG {
            get {
                return ResourceManager.GetString("ERR_RSFC_LONG", resourceCulture);
            }
        }
        
        internal static string ERR_RSFH_LONG {
            get {
                return ResourceManager.GetString("ERR_RSFH_LONG", resourceCulture);
            }
        }
        
        internal static string ERR_RSFI_LONG {
            get {
                return ResourceManager.GetString("ERR_RSFI_LONG", resourceCulture);
            }
        }
        
        internal static string ERR_RSFM_LONG {
            get {
                return ResourceManager.GetString("ERR_RSFM_LONG", resourceCulture);
            }
        }
        
        internal static string ERR_RSFP_LONG {
            get {
                return ResourceManager.GetString("ERR_RSFP_LONG", resourceCulture);
            }
        }
        
        internal static string ERR_TYPEA_ENDOUBLE {
            get {
                return ResourceManager.GetString("ERR_TYPEA_ENDOUBLE", resourceCulture);
            }
        }
        
        internal static string ERR_TYPENR_INCONNU {
            get {
                return ResourceManager.GetString("ERR_TYPENR_INCONNU", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_ACTIVITE {
            get {
                return ResourceManager.GetString("ERR_VAL_ACTIVITE", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_ASSOC {
            get {
                return ResourceManager.GetString("ERR_VAL_ASSOC", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_CCAM {
            get {
                return ResourceManager.GetString("ERR_VAL_CCAM", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_CLE_IMMAT {
            get {
                return ResourceManager.GetString("ERR_VAL_CLE_IMMAT", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_COD_ACTE {
            get {
                return ResourceManager.GetString("ERR_VAL_COD_ACTE", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_COD_CIV {
            get {
                return ResourceManager.GetString("ERR_VAL_COD_CIV", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_COD_PCH_GR_REG {
            get {
                return ResourceManager.GetString("ERR_VAL_COD_PCH_GR_REG", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_COD_PCH_NAT_ASS {
            get {
                return ResourceManager.GetString("ERR_VAL_COD_PCH_NAT_ASS", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_COD_REMB_EXC {
            get {
                return ResourceManager.GetString("ERR_VAL_COD_REMB_EXC", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_CPC {
            get {
                return ResourceManager.GetString("ERR_VAL_CPC", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DAT_ACTE {
            get {
                return ResourceManager.GetString("ERR_VAL_DAT_ACTE", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DATDEB_DATFIN_SEJOUR {
            get {
                return ResourceManager.GetString("ERR_VAL_DATDEB_DATFIN_SEJOUR", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DATDEB_SEJOUR {
            get {
                return ResourceManager.GetString("ERR_VAL_DATDEB_SEJOUR", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DATENT {
            get {
                return ResourceManager.GetString("ERR_VAL_DATENT", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DATENT_DATSOR {
            get {
                return ResourceManager.GetString("ERR_VAL_DATENT_DATSOR", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DATFIN_SEJOUR {
            get {
                return ResourceManager.GetString("ERR_VAL_DATFIN_SEJOUR", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DATNAI_SEX_RSFA {
            get {
                return ResourceManager.GetString("ERR_VAL_DATNAI_SEX_RSFA", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DATNAISS {
            get {
                return ResourceManager.GetString("ERR_VAL_DATNAISS", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DATSOR {
            get {
                return ResourceManager.GetString("ERR_VAL_DATSOR", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT1 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT1", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT10 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT10", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT11 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT11", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT12 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT12", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT13 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT13", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT14 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT14", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT15 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT15", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT16 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT16", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT2 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT2", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT3 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT3", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT4 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT4", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT5 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT5", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT6 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT6", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT7 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT7", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT8 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT8", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_DENT9 {
            get {
                return ResourceManager.GetString("ERR_VAL_DENT9", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_ETAT_LIQUID {
            get {
                return ResourceManager.GetString("ERR_VAL_ETAT_LIQUID", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_EXT_DOC {
            get {
                return ResourceManager.GetString("ERR_VAL_EXT_DOC", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_FILLER1 {
            get {
                return ResourceManager.GetString("ERR_VAL_FILLER1", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_GD_REG {
            get {
                return ResourceManager.GetString("ERR_VAL_GD_REG", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_JUSTI_EXO_TM {
            get {
                return ResourceManager.GetString("ERR_VAL_JUSTI_EXO_TM", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_JUSTIF_EXO_TM {
            get {
                return ResourceManager.GetString("ERR_VAL_JUSTIF_EXO_TM", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_MONT_REMB {
            get {
                return ResourceManager.GetString("ERR_VAL_MONT_REMB", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_MT {
            get {
                return ResourceManager.GetString("ERR_VAL_MT", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_NAT_ASS {
            get {
                return ResourceManager.GetString("ERR_VAL_NAT_ASS", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_NAT_INTER {
            get {
                return ResourceManager.GetString("ERR_VAL_NAT_INTER", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_NAT_OP_REC_NOEMIE {
            get {
                return ResourceManager.GetString("ERR_VAL_NAT_OP_REC_NOEMIE", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_NATURE_OP {
            get {
                return ResourceManager.GetString("ERR_VAL_NATURE_OP", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_NUM_FAC {
            get {
                return ResourceManager.GetString("ERR_VAL_NUM_FAC", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_QTE {
            get {
                return ResourceManager.GetString("ERR_VAL_QTE", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_SEXE {
            get {
                return ResourceManager.GetString("ERR_VAL_SEXE", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_TOT_BASE_REMB_PH {
            get {
                return ResourceManager.GetString("ERR_VAL_TOT_BASE_REMB_PH", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_TOT_FACT_PH {
            get {
                return ResourceManager.GetString("ERR_VAL_TOT_FACT_PH", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_TOT_HON_FACT {
            get {
                return ResourceManager.GetString("ERR_VAL_TOT_HON_FACT", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_TOT_HON_REMB {
            get {
                return ResourceManager.GetString("ERR_VAL_TOT_HON_REMB", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_TOT_PART_ASS {
            get {
                return ResourceManager.GetString("ERR_VAL_TOT_PART_ASS", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_TOT_REMB_OC_HONO {
            get {
                return ResourceManager.GetString("ERR_VAL_TOT_REMB_OC_HONO", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_TOT_REMB_OC_PH {
            get {
                return ResourceManager.GetString("ERR_VAL_TOT_REMB_OC_PH", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_TOT_REMB_PH {
            get {
                return ResourceManager.GetString("ERR_VAL_TOT_REMB_PH", resourceCulture);
            }
        }
        
        internal static string ERR_VAL_TX_REMB {
            get {
                return ResourceManager.GetString("ERR_VAL_TX_REMB", resourceCulture);
            }
        }
    }
}
