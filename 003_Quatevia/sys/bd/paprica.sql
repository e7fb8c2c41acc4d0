-- Schéma de sys/bd/paprica.mdb (fichier SQLite, voir stubs/OleDb) : les tables que le
-- programme lit sans jamais les créer. Les autres tables de travail sont créées par le code.

-- Conventions EHPA (Metier/EHPA/ImportConvention, UI/EHPA/frEHPA)
CREATE TABLE CONV_EHPA (FINESS TEXT(9), FORFAITSOINS TEXT(1), DATEDEB TEXT(8), DATEFIN TEXT(8));

-- Codes UCD autorisés (Libttficpat/CFichComp.tt_MED ; remplacée par CFichComp.ImporterCodesUCD)
CREATE TABLE LISTE_UCD (CODEUCD TEXT(15), LIBELLE TEXT(100),
	M1AUTOR INTEGER, M2AUTOR INTEGER, M3AUTOR INTEGER, M4AUTOR INTEGER, M5AUTOR INTEGER, M6AUTOR INTEGER,
	M7AUTOR INTEGER, M8AUTOR INTEGER, M9AUTOR INTEGER, M10AUTOR INTEGER, M11AUTOR INTEGER, M12AUTOR INTEGER);

-- Liste UCD d'exemple : à remplacer par la liste officielle des codes UCD autorisés
INSERT INTO LISTE_UCD (CODEUCD, LIBELLE) VALUES ('9000001', 'Specialite d''exemple 1');
INSERT INTO LISTE_UCD (CODEUCD, LIBELLE) VALUES ('9000002', 'Specialite d''exemple 2');
INSERT INTO LISTE_UCD (CODEUCD, LIBELLE) VALUES ('9000003', 'Specialite d''exemple 3');
