/*
 * Converts one fixed-position text record into an XML document whose layout depends on a type
 * letter, X, H or S, and then builds a control XML that lists the converted files. CreerXml sets
 * the shared nomFich, resets TotalEnvoi and calls CreerDP. CreerDP writes the DP element, calls
 * the type-specific attribute helpers and then CreerQuantieme for the nested day, activity and
 * leave elements. Several helpers add numeric fields to TotalEnvoi as they write, and CreerXml
 * stores the output name with that total in ListeTotalEnvoi. CreerFichCtrl has to run after the
 * CreerXml calls, because it matches the request lines against those stored entries.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Xml;

namespace tipi_xml2
{
    public class Unit
    {
        /// <summary>
        /// Name of the record file being converted, set by CreerXml. GetTypeDP(nomFich) is read
        /// again by CreerDP and CreerQuantieme to choose the layout, so they give a correct result
        /// only after CreerXml has set it for the current batch.
        /// </summary>
        public static string nomFich;
        /// <summary>
        /// Running total for the batch being converted. CreerXml resets it to zero, and the Ecrire*
        /// helpers add to it while writing. CreerXml then formats it into the ListeTotalEnvoi
        /// entry.
        /// </summary>
        public static int TotalEnvoi = 0x0;         // Integer

        /// <summary>
        /// Forces the Delphi runtime and the other program units to initialise before any member of
        /// this unit runs, so the globals read here, such as cDirRalnevo and ParmNoIntervenant, are
        /// ready.
        /// </summary>
        static Unit()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.System.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.SysUtils.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Classes.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(tipi_main.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(tipi_principale.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(tipi_global.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(tipi_charFR.Unit).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(tipi_fichiers.Unit).TypeHandle);
            tipi_xml2();
        }

        /// <summary>
        /// Sélection du type DP en fonction du nom de fichier
        /// </summary>
        public static char  // char
        GetTypeDP(string nomFich)
        {
            // A blank result means the first character is not X, H or S. ObtenirXmlns then returns
            // "", and CreerDP and CreerQuantieme write no type-specific content.
            char Result = ' ';         // char
            try
            {
                // On an empty nomFich, Substring(0, 1) throws. The catch shows a message box and
                // the method returns ' ' instead of passing the exception to the caller.
                if (String.Equals(nomFich.Substring(0x0, 0x1), "X") == true)
                    Result = 'X';
                if (String.Equals(nomFich.Substring(0x0, 0x1), "H") == true)
                    Result = 'H';
                if (String.Equals(nomFich.Substring(0x0, 0x1), "S") == true)
                    Result = 'S';
            }
            catch (Exception excep)
            {
                Exception E;
                E = excep;
                System.Windows.Forms.MessageBox.Show(E.Message, "Erreur (GetTypeDp): Le type du fichier n'est pas parmis X H ou S", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return Result;
        }

        /// <summary>
        /// Formatage du Total d'envoi en un champ de 9 caractères numériques
        /// </summary>
        public static string FormaterSomme(int Montant)
        {
            int longueur;       // Integer
            Exception E;
            string Result = default(string);         // string
            string Temp;
            string Zeros = "000000000";
            try
            {
                Temp = Convert.ToString(Montant);
                longueur = Temp.Length;
                // Left-pads with zeros to nine characters. For 1234, Temp is "1234" with length 4,
                // so Zeros.Substring(0, 5) gives "00000" and the result is "000001234". Math.Max
                // stops a negative length: a value of ten digits comes back unpadded and ten
                // characters long. For -5 the result is "0000000-5".
                Result = Zeros.Substring(0x0, Math.Max(0x0, 9 - longueur)) + Temp;
            }
            catch (Exception excep)
            {
                E = excep;
                System.Windows.Forms.MessageBox.Show(E.Message, "Erreur (FormaterSomme): Total d'envoi non numérique", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return Result;
        }

        /// <summary>
        /// Picks the root element's namespace from the type letter. Any other letter, including the
        /// ' ' that GetTypeDP returns on failure, gives an empty namespace.
        /// </summary>
        static string ObtenirXmlns(char TypeDP)
        {
            string Result = "";
            if (TypeDP == 'X')
                Result = "http://tempuri.org/DP_RMX.xsd";
            if (TypeDP == 'H')
                Result = "http://tempuri.org/DP_VACAT.xsd";
            if (TypeDP == 'S')
                Result = "http://tempuri.org/DP_SAL.xsd";
            return Result;
        }

        /// <summary>
        /// Création d'un fichier XML à partir d'un fichier reçu de la RTS
        /// </summary>
        public static void CreerXml(Borland.Vcl.Classes.TStringList Fichier, int iemeLot, ref Borland.Vcl.Classes.TStringList ListeTotalEnvoi)
        {
            XmlTextWriter docXml = null;
            try
            {
                // The file name is read from characters 22–29 of the batch line. The ".dat" form
                // is used when a file of that name exists in cDirRalnevo; otherwise the bare
                // 8-character name is loaded.
                if (File.Exists(tipi_global.Unit.cDirRalnevo + Fichier.get_Strings(iemeLot).Substring(0x16, 0x8) + ".dat") == true)
                    nomFich = Fichier.get_Strings(iemeLot).Substring(0x16, 0x8) + ".dat";
                else
                    nomFich = Fichier.get_Strings(iemeLot).Substring(0x16, 0x8);
                Borland.Vcl.Classes.TStringList UnDP;       // TStringList
                // The output name is the type letter plus the first 7 characters of the batch line
                // plus ".xml". A name starting with "X" and a line starting "1234567" give
                // "X1234567.xml". The same string is rebuilt for ListeTotalEnvoi, and
                // CreerFichCtrl rebuilds it too.
                docXml = new XmlTextWriter(tipi_global.Unit.cDirRalnevo + GetTypeDP(nomFich).ToString() + Fichier.get_Strings(iemeLot).Substring(0x0, 0x7) + ".xml", System.Text.Encoding.UTF8);
                docXml.Formatting = Formatting.Indented;        // System.Xml.Formatting
                docXml.WriteStartDocument();
                string s;       // string
                string STemp;       // string
                string xmlns = ObtenirXmlns(GetTypeDP(nomFich));
                // The root element stays open while CreerDP writes into it, and nothing here ends
                // it explicitly.
                docXml.WriteStartElement("ns0", "DP_RACIN", xmlns);
                UnDP = new Borland.Vcl.Classes.TStringList();
                UnDP.LoadFromFile(tipi_global.Unit.cDirRalnevo + nomFich);
                // The whole file text, lines joined with line breaks, becomes one string, so every
                // offset used by the writers counts from the start of the file.
                s = UnDP.Text;
                UnDP.Free();
                STemp = tipi_charFR.Unit.ValiderStr(s);
                // The total has to be cleared before CreerDP, because it is a static field that
                // still holds the previous batch's sum.
                TotalEnvoi = 0x0;
                CreerDP(docXml, STemp, GetTypeDP(nomFich));
                // The entry is the 12-character output file name followed by the 9-digit total,
                // e.g. "X1234567.xml000001234". CreerFichCtrl reads the name from chars 0–11 and
                // the total from chars 12–20, and it pairs entries with request lines by that name.
                // An entry is added only if conversion gets this far without an exception.
                ListeTotalEnvoi.Add(GetTypeDP(nomFich).ToString() + Fichier.get_Strings(iemeLot).Substring(0x0, 0x7) + ".xml" + FormaterSomme(TotalEnvoi));
                // Close also finishes the root element that was left open, so the file is complete
                // before the next batch.
                docXml.Flush();
                docXml.Close();
                ((IDisposable)docXml).Dispose();
            }
            catch (Exception E)
            {
                // Closing here releases the output file, which may hold only part of the document.
                // The error is shown and not rethrown, so the caller moves on to its next batch.
                if (docXml != null) docXml.Close();
                tipi_global.Unit.ShowMessageErr(E.Message, "Erreur (CreerXml)");
            }
        }

        /// <summary>
        /// Writes the X-layout DP attributes. The only value added to TotalEnvoi is TOT_HRE (offset
        /// 0x549, 5 characters), read again from the record; the other fields are copied only.
        /// </summary>
        static void EcrireChampsRmx(ref LienDP a)
        {
            EcrireAttribut(a.docXML, a.LigneDP, "DEPT", 0x28, 0x32, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "DD_FACT", 0x5a, 0x8, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "DF_FACT", 0x62, 0x8, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "TOT_HRE", 0x549, 0x5, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "TOT_PDIEM", 0x54e, 0x3, true);
            EcrireAttribut(a.docXML, a.LigneDP, "COMPL", 0x551, 0xc8, true);
            EcrireAttribut(a.docXML, a.LigneDP, "IND_SIGNA", 0x619, 0x1, true);
            EcrireAttribut(a.docXML, a.LigneDP, "PRE_CHEF", 0x61a, 0x14, true);
            EcrireAttribut(a.docXML, a.LigneDP, "NOM_CHEF", 0x62e, 0x1e, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "DAT_SIGNA_CHEF", 0x64c, 0x8, true);
            // GetValeurInt maps blank, all-zero or non-numeric text to 0, so a bad field adds
            // nothing.
            TotalEnvoi += GetValeurInt(a.LigneDP.Substring(0x549, 0x5));
        }
        /// <summary>
        /// Writes the H-layout DP attributes and an optional DEPLA child element. TotalEnvoi gets
        /// TOT_HRE and, when DEPLA is written, HRE_DEPLA as well.
        /// </summary>
        static void EcrireChampsVacat(ref LienDP a)
        {
            EcrireAttrZero(a.docXML, a.LigneDP, "DD_FACT", 0x28, 0x8, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "DF_FACT", 0x30, 0x8, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "TOT_HRE", 0x3a5, 0x5, true);
            EcrireAttribut(a.docXML, a.LigneDP, "COMPL", 0x3aa, 0xc8, true);
            EcrireAttribut(a.docXML, a.LigneDP, "IND_SIGNA", 0x4ab, 0x1, true);
            EcrireAttribut(a.docXML, a.LigneDP, "PRE_CHEF", 0x4ac, 0x14, true);
            EcrireAttribut(a.docXML, a.LigneDP, "NOM_CHEF", 0x4c0, 0x1e, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "DAT_SIGNA_CHEF", 0x4de, 0x8, true);
            TotalEnvoi += GetValeurInt(a.LigneDP.Substring(0x3a5, 0x5));
            string Ts;      // string
            // DEPLA is written only when LIEU_ORIG (15 characters at 0x472) is not blank after
            // trimming. With a blank LIEU_ORIG no travel field is written or counted.
            Ts = Borland.Vcl.SysUtils.Unit.Trim(a.LigneDP.Substring(0x472, 0xf));
            if (String.IsNullOrEmpty(Ts) == false)
            {
                // This child element starts only after every DP attribute has been written,
                // because the writer cannot add attributes to DP once a child element has started.
                a.docXML.WriteStartElement("DEPLA");
                a.docXML.WriteAttributeString("LIEU_ORIG", Ts);
                EcrireAttribut(a.docXML, a.LigneDP, "LIEU_ARRIV", 0x481, 0xf, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "DAT_ARRIV", 0x490, 0x8, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "HRE_ARRIV", 0x498, 0x4, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "KM", 0x49c, 0x4, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "MNT_DEPLA", 0x4a0, 0x7, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "HRE_DEPLA", 0x4a7, 0x4, true);
                a.docXML.WriteEndElement();
                TotalEnvoi += GetValeurInt(a.LigneDP.Substring(0x4a7, 0x4));
            }
        }
        /// <summary>
        /// Shared by the X and H layouts, and called before their own fields, so these attributes
        /// come first on the DP element. The S layout has CS_1, CS_2 and ETAB at other offsets.
        /// </summary>
        static void EcrireChampsEtab(ref LienDP a)
        {
            EcrireAttribut(a.docXML, a.LigneDP, "CPTE_ADMN", 0x1b, 0x4, true);
            EcrireAttribut(a.docXML, a.LigneDP, "CS_1", 0x1f, 0x1, true);
            EcrireAttribut(a.docXML, a.LigneDP, "CS_2", 0x20, 0x1, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "ETAB", 0x23, 0x5, true);
        }
        /// <summary>
        /// Writes the S-layout DP attributes. Three fields feed TotalEnvoi, and the day-leave count
        /// is weighted.
        /// </summary>
        static void EcrireChampsSal(ref LienDP a)
        {
            EcrireAttribut(a.docXML, a.LigneDP, "CS_1", 0x1b, 0x1, true);
            EcrireAttribut(a.docXML, a.LigneDP, "CS_2", 0x1c, 0x1, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "ETAB", 0x1f, 0x5, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "DD_FACT", 0x24, 0x8, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "DF_FACT", 0x2c, 0x8, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "TOT_HRE", 0x31d, 0x5, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "TOT_JR_CONGE", 0x322, 0x3, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "TOT_REMIS_TEMPS", 0x36c, 0x4, true);
            EcrireAttribut(a.docXML, a.LigneDP, "COMPL", 0x370, 0xc8, true);
            EcrireAttribut(a.docXML, a.LigneDP, "MNT_JUR", 0x44f, 0x7, true);
            EcrireAttribut(a.docXML, a.LigneDP, "MNT_INVAL", 0x456, 0x7, true);
            EcrireAttribut(a.docXML, a.LigneDP, "IND_SIGNA", 0x45d, 0x1, true);
            EcrireAttribut(a.docXML, a.LigneDP, "PRE_CHEF", 0x45e, 0x14, true);
            EcrireAttribut(a.docXML, a.LigneDP, "NOM_CHEF", 0x472, 0x1e, true);
            EcrireAttrZero(a.docXML, a.LigneDP, "DAT_SIGNA_CHEF", 0x490, 0x8, true);
            TotalEnvoi += GetValeurInt(a.LigneDP.Substring(0x31d, 0x5));
            // TOT_JR_CONGE counts seven times its value: "005" adds 35.
            TotalEnvoi += GetValeurInt(a.LigneDP.Substring(0x322, 0x3)) * 0x7;
            TotalEnvoi += GetValeurInt(a.LigneDP.Substring(0x36c, 0x4));
        }

        /// <summary>
        /// Création des dp dans le fichier XML
        /// </summary>
        public static void CreerDP(XmlTextWriter docXML, string LigneDP, char TypeDP)
        {
            // The record text and the writer go into one struct, so the helpers take a single ref
            // argument.
            LienDP Mc_Lien;
            Mc_Lien.LigneDP = LigneDP;
            Mc_Lien.docXML = docXML;
            // A record whose first two characters are blank yields no DP element at all.
            // TotalEnvoi then stays 0 and the batch gets a total of "000000000".
            if (String.IsNullOrEmpty(Borland.Vcl.SysUtils.Unit.Trim(Mc_Lien.LigneDP.Substring(0x0, 0x2))) == false)
            {
                Mc_Lien.docXML.WriteStartElement("DP");
                Mc_Lien.docXML.WriteAttributeString("CHN", Mc_Lien.LigneDP.Substring(0x0, 0x2));
                EcrireAttribut(Mc_Lien.docXML, Mc_Lien.LigneDP, "ENRG", 0x2, 0x1, true);
                // TRNSM comes from the global ParmNoIntervenant, not from the record, so it is
                // written even when that value is empty.
                Mc_Lien.docXML.WriteAttributeString("TRNSM", tipi_global.Unit.ParmNoIntervenant);
                EcrireAttrZero(Mc_Lien.docXML, Mc_Lien.LigneDP, "ATTES", 0x9, 0x7, true);
                EcrireAttrZero(Mc_Lien.docXML, Mc_Lien.LigneDP, "NCE", 0x10, 0x4, true);
                EcrireAttrZero(Mc_Lien.docXML, Mc_Lien.LigneDP, "DISP", 0x14, 0x7, true);
                // The layout is chosen from the shared nomFich, so CreerXml must have set it for
                // this record. In each branch every DP attribute is written before CreerQuantieme
                // adds child elements.
                if (GetTypeDP(nomFich) == 'X')
                {
                    EcrireChampsEtab(ref Mc_Lien);
                    EcrireChampsRmx(ref Mc_Lien);
                    CreerQuantieme(Mc_Lien.docXML, Mc_Lien.LigneDP, GetTypeDP(nomFich));
                }
                if (GetTypeDP(nomFich) == 'H')
                {
                    EcrireChampsEtab(ref Mc_Lien);
                    EcrireChampsVacat(ref Mc_Lien);
                    CreerQuantieme(Mc_Lien.docXML, Mc_Lien.LigneDP, GetTypeDP(nomFich));
                }
                if (GetTypeDP(nomFich) == 'S')
                {
                    EcrireChampsSal(ref Mc_Lien);
                    CreerQuantieme(Mc_Lien.docXML, Mc_Lien.LigneDP, GetTypeDP(nomFich));
                }
                Mc_Lien.docXML.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes up to three ACTIV elements for day i of an X record. Each day spans 62 (0x3e)
        /// characters and each activity 14 (0xe): REFRE 2, NAT 3, EMPL 3, SECT_DISP 2, NBR_HRE 4.
        /// For i = 1 and j = 2, NAT starts at 0x83 + 62 + 28 = 221.
        /// </summary>
        static void EcrireActivRmx(ref LienQuantieme a, int i)
        {
            // The loop stops at the first NAT that is blank or "000", so the activities after an
            // empty slot are never read.
            for (int j = 0x0; ((String.IsNullOrEmpty(Borland.Vcl.SysUtils.Unit.Trim(a.LigneDP.Substring(0x83 + i * 0x3e + j * 0xe, 0x3))) == false) && (String.Equals(a.LigneDP.Substring(0x83 + i * 0x3e + j * 0xe, 0x3), "000") == false)) && (j < 0x3); j++)
            {
                a.docXML.WriteStartElement("ACTIV");
                EcrireAttribut(a.docXML, a.LigneDP, "REFRE", 0x81 + i * 0x3e + j * 0xe, 0x2, true);
                EcrireAttribut(a.docXML, a.LigneDP, "NAT", 0x83 + i * 0x3e + j * 0xe, 0x3, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "EMPL", 0x86 + i * 0x3e + j * 0xe, 0x3, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "SECT_DISP", 0x89 + i * 0x3e + j * 0xe, 0x2, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "NBR_HRE", 0x8b + i * 0x3e + j * 0xe, 0x4, true);
                a.docXML.WriteEndElement();
            }
        }
        /// <summary>
        /// Same as the X version with day stride 58 (0x3a): for day i, activity j has its NAT at 81
        /// + 58i + 14j, so day 0 activity 1 has NAT at 95.
        /// </summary>
        static void EcrireActivVacat(ref LienQuantieme a, int i)
        {
            for (int j = 0x0; ((String.IsNullOrEmpty(Borland.Vcl.SysUtils.Unit.Trim(a.LigneDP.Substring(0x51 + i * 0x3a + j * 0xe, 0x3))) == false) && (String.Equals(a.LigneDP.Substring(0x51 + i * 0x3a + j * 0xe, 0x3), "000") == false)) && (j < 0x3); j++)
            {
                a.docXML.WriteStartElement("ACTIV");
                EcrireAttribut(a.docXML, a.LigneDP, "REFRE", 0x4f + i * 0x3a + j * 0xe, 0x2, true);
                EcrireAttribut(a.docXML, a.LigneDP, "NAT", 0x51 + i * 0x3a + j * 0xe, 0x3, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "EMPL", 0x54 + i * 0x3a + j * 0xe, 0x3, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "SECT_DISP", 0x57 + i * 0x3a + j * 0xe, 0x2, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "NBR_HRE", 0x59 + i * 0x3a + j * 0xe, 0x4, true);
                a.docXML.WriteEndElement();
            }
        }
        /// <summary>
        /// In an S day record a leave slot of 7 characters follows the two activity slots: REFRE at
        /// 104 + 49i, CONGE at 106 + 49i and NBR_JR at 109 + 49i. It is written only when CONGE is
        /// neither blank nor "00".
        /// </summary>
        static void EcrireConge(ref LienQuantieme a, int i)
        {
            if ((String.IsNullOrEmpty(Borland.Vcl.SysUtils.Unit.Trim(a.LigneDP.Substring(0x6a + i * 0x31, 0x2))) == false) && (String.Equals(a.LigneDP.Substring(0x6a + i * 0x31, 0x2), "00") == false))
            {
                a.docXML.WriteStartElement("CONGE");
                EcrireAttrZero(a.docXML, a.LigneDP, "REFRE", 0x68 + i * 0x31, 0x2, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "CONGE", 0x6a + i * 0x31, 0x2, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "NBR_JR", 0x6c + i * 0x31, 0x3, true);
                a.docXML.WriteEndElement();
            }
        }
        /// <summary>
        /// The S layout has two 14-character activity slots per 49-character day, from 76 + 49i, so
        /// the loop bound here is 2 rather than 3.
        /// </summary>
        static void EcrireActivSal(ref LienQuantieme a, int i)
        {
            for (int j = 0x0; ((String.IsNullOrEmpty(Borland.Vcl.SysUtils.Unit.Trim(a.LigneDP.Substring(0x4e + i * 0x31 + j * 0xe, 0x3))) == false) && (String.Equals(a.LigneDP.Substring(0x4e + i * 0x31 + j * 0xe, 0x3), "000") == false)) && (j < 0x2); j++)
            {
                a.docXML.WriteStartElement("ACTIV");
                EcrireAttribut(a.docXML, a.LigneDP, "REFRE", 0x4c + i * 0x31 + j * 0xe, 0x2, true);
                EcrireAttribut(a.docXML, a.LigneDP, "NAT", 0x4e + i * 0x31 + j * 0xe, 0x3, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "EMPL", 0x51 + i * 0x31 + j * 0xe, 0x3, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "SECT_DISP", 0x54 + i * 0x31 + j * 0xe, 0x2, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "NBR_HRE", 0x56 + i * 0x31 + j * 0xe, 0x4, true);
                a.docXML.WriteEndElement();
            }
        }
        /// <summary>
        /// The HRE_SUPP block follows TOT_JR_CONGE at 0x325. Its NBR_HRE is added to TotalEnvoi
        /// only when the element is written, that is when the field is neither blank nor "0000".
        /// </summary>
        static void EcrireHreSupp(ref LienQuantieme a)
        {
            if ((String.IsNullOrEmpty(Borland.Vcl.SysUtils.Unit.Trim(a.LigneDP.Substring(0x327, 0x4))) == false) && (String.Equals(a.LigneDP.Substring(0x327, 0x4), "0000") == false))
            {
                a.docXML.WriteStartElement("HRE_SUPP");
                EcrireAttrZero(a.docXML, a.LigneDP, "REFRE", 0x325, 0x2, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "NBR_HRE", 0x327, 0x4, true);
                a.docXML.WriteEndElement();
                TotalEnvoi += GetValeurInt(a.LigneDP.Substring(0x327, 0x4));
            }
        }
        /// <summary>
        /// REMIS_TEMPS entries are 13 characters each (REFRE 2, DAT 8, NBR_HRE 3) from 0x32b. The
        /// loop ends at the first DAT that is exactly eight spaces or eight zeros; a date only
        /// partly blank does not end it.
        /// </summary>
        static void EcrireRemisTemps(ref LienQuantieme a)
        {
            for (int j = 0x0; ((String.Equals(a.LigneDP.Substring(0x32d + j * 0xd, 0x8), "        ") == false) && (String.Equals(a.LigneDP.Substring(0x32d + j * 0xd, 0x8), "00000000") == false)); j++)
            {
                a.docXML.WriteStartElement("REMIS_TEMPS");
                EcrireAttrZero(a.docXML, a.LigneDP, "REFRE", 0x32b + j * 0xd, 0x2, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "DAT", 0x32d + j * 0xd, 0x8, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "NBR_HRE", 0x335 + j * 0xd, 0x3, true);
                a.docXML.WriteEndElement();
            }
        }
        /// <summary>
        /// A single extended-leave block at 0x3f8. It is written only when DD_CONGE is neither
        /// eight spaces nor eight zeros.
        /// </summary>
        static void EcrireCongeProl(ref LienQuantieme a)
        {
            if ((String.Equals(a.LigneDP.Substring(0x3fa, 0x8), "        ") == false) && (String.Equals(a.LigneDP.Substring(0x3fa, 0x8), "00000000") == false))
            {
                a.docXML.WriteStartElement("CONGE_PROL");
                EcrireAttrZero(a.docXML, a.LigneDP, "REFRE", 0x3f8, 0x2, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "DD_CONGE", 0x3fa, 0x8, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "DF_CONGE", 0x402, 0x8, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "CONGE", 0x40a, 0x2, true);
                EcrireAttrZero(a.docXML, a.LigneDP, "NBR_JR", 0x40c, 0x3, true);
                a.docXML.WriteEndElement();
                // Each day of NBR_JR adds 700 (0x2bc) to the total: "003" adds 2100.
                TotalEnvoi += GetValeurInt(a.LigneDP.Substring(0x40c, 0x3)) * 0x2bc;
            }
        }

        /// <summary>
        /// Création des quantiemes dans le fichier XML
        /// </summary>
        public static void CreerQuantieme(XmlTextWriter docXML, string LigneDP, char TypeDP)
        {
            // Writes one QTIEM element per filled day slot, then the layout's extra blocks. A slot
            // counts as filled when its 8-character DAT is neither blank nor "00000000", and the
            // first empty slot ends the scan.
            LienQuantieme Mc_Lien;
            Mc_Lien.LigneDP = LigneDP;
            Mc_Lien.docXML = docXML;
            int i = 0x0;        //Integer
            if (GetTypeDP(nomFich) == 'X')
            {
                // X records have at most 20 day slots of 62 characters from 113 (0x71). The last
                // one ends at 113 + 20 × 62 = 1353 = 0x549, where EcrireChampsRmx reads TOT_HRE.
                while ((String.IsNullOrEmpty(Borland.Vcl.SysUtils.Unit.Trim(Mc_Lien.LigneDP.Substring(0x71 + i * 0x3e, 0x8))) == false) && (String.Equals(Mc_Lien.LigneDP.Substring(0x71 + i * 0x3e, 0x8), "00000000") == false) && (i < 20))
                {
                    Mc_Lien.docXML.WriteStartElement("QTIEM");
                    EcrireAttrZero(Mc_Lien.docXML, Mc_Lien.LigneDP, "DAT", 0x71 + i * 0x3e, 0x8, true);
                    EcrireAttrZero(Mc_Lien.docXML, Mc_Lien.LigneDP, "MODE_REMU", 0x79 + i * 0x3e, 0x2, true);
                    EcrireAttribut(Mc_Lien.docXML, Mc_Lien.LigneDP, "PLAGE_HRE", 0x7b + i * 0x3e, 0x2, true);
                    EcrireAttribut(Mc_Lien.docXML, Mc_Lien.LigneDP, "REFRE", 0xab + i * 0x3e, 0x2, true);
                    EcrireAttrZero(Mc_Lien.docXML, Mc_Lien.LigneDP, "PDIEM", 0xad + i * 0x3e, 0x2, true);
                    // The activities go inside the still-open QTIEM, after its attributes, and are
                    // closed with it.
                    EcrireActivRmx(ref Mc_Lien, i);
                    Mc_Lien.docXML.WriteEndElement();
                    i++;
                }
            }
            if (GetTypeDP(nomFich) == 'H')
            {
                string s;
                // H records have at most 15 day slots of 58 characters from 63 (0x3f). They end at
                // 63 + 15 × 58 = 933 = 0x3a5, the TOT_HRE offset.
                while ((String.IsNullOrEmpty(Borland.Vcl.SysUtils.Unit.Trim(Mc_Lien.LigneDP.Substring(0x3f + i * 0x3a, 0x8))) == false) && (String.Equals(Mc_Lien.LigneDP.Substring(0x3f + i * 0x3a, 0x8), "00000000") == false) && (i < 15))
                {
                    Mc_Lien.docXML.WriteStartElement("QTIEM");
                    EcrireAttrZero(Mc_Lien.docXML, Mc_Lien.LigneDP, "DAT", 0x3f + i * 0x3a, 0x8, true);
                    EcrireAttrZero(Mc_Lien.docXML, Mc_Lien.LigneDP, "MODE_REMU", 0x47 + i * 0x3a, 0x2, true);
                    // The four characters are read by position: a letter in the wrong place is
                    // ignored. "N  S" writes NUIT="N" and SOIR="S", while "A   " writes nothing
                    // because A is expected at the second position.
                    s = Mc_Lien.LigneDP.Substring(0x49 + i * 0x3a, 0x4);
                    if (String.IsNullOrEmpty(s.Trim()) == false)
                    {
                        if (String.Equals(s.Substring(0x0, 0x1), "N") == true)
                            Mc_Lien.docXML.WriteAttributeString("NUIT", s.Substring(0x0, 0x1));
                        if (String.Equals(s.Substring(0x1, 0x1), "A") == true)
                            Mc_Lien.docXML.WriteAttributeString("AM", s.Substring(0x1, 0x1));
                        if (String.Equals(s.Substring(0x2, 0x1), "P") == true)
                            Mc_Lien.docXML.WriteAttributeString("PM", s.Substring(0x2, 0x1));
                        if (String.Equals(s.Substring(0x3, 0x1), "S") == true)
                            Mc_Lien.docXML.WriteAttributeString("SOIR", s.Substring(0x3, 0x1));
                    }
                    EcrireActivVacat(ref Mc_Lien, i);
                    Mc_Lien.docXML.WriteEndElement();
                    i++;
                }
            }
            if (GetTypeDP(nomFich) == 'S')
            {
                bool trouve;        //boolean
                string s;
                // S records have at most 15 day slots of 49 characters from 62 (0x3e). They end at
                // 62 + 15 × 49 = 797 = 0x31d, the TOT_HRE offset. DAT is copied as is, even when
                // it is all zeros.
                while ((String.IsNullOrEmpty(Borland.Vcl.SysUtils.Unit.Trim(Mc_Lien.LigneDP.Substring(0x3e + i * 0x31, 0x8))) == false) && (String.Equals(Mc_Lien.LigneDP.Substring(0x3e + i * 0x31, 0x8), "00000000") == false) && (i < 15))
                {
                    Mc_Lien.docXML.WriteStartElement("QTIEM");
                    Mc_Lien.docXML.WriteAttributeString("DAT", Mc_Lien.LigneDP.Substring(0x3e + i * 0x31, 0x8));
                    // Unlike the H layout, the trimmed field must equal one letter, so "A" writes
                    // AM="A" but "NA" writes no time-slot attribute.
                    s = Borland.Vcl.SysUtils.Unit.Trim(Mc_Lien.LigneDP.Substring(0x46 + i * 0x31, 0x4));
                    trouve = false;
                    if (String.IsNullOrEmpty(s) == false)
                    {
                        if (String.Equals(s, "N") == true)
                            Mc_Lien.docXML.WriteAttributeString("NUIT", s.Trim());
                        if (String.Equals(s, "A") == true)
                            Mc_Lien.docXML.WriteAttributeString("AM", s.Trim());
                        if (String.Equals(s, "P") == true)
                            Mc_Lien.docXML.WriteAttributeString("PM", s.Trim());
                        if (String.Equals(s, "S") == true)
                            Mc_Lien.docXML.WriteAttributeString("SOIR", s.Trim());
                        // Any non-blank field marks the day as worked, including values such as
                        // "NA" that write no attribute.
                        trouve = true;
                    }
                    // A worked day gets activity elements. A day with a blank time-slot field gets
                    // a leave element read from the same record slot.
                    if (trouve == true)
                        EcrireActivSal(ref Mc_Lien, i);
                    else
                        EcrireConge(ref Mc_Lien, i);
                    Mc_Lien.docXML.WriteEndElement();
                    i++;
                }
                // These blocks follow the day records and are written whether or not any QTIEM was
                // written.
                EcrireHreSupp(ref Mc_Lien);
                EcrireRemisTemps(ref Mc_Lien);
                EcrireCongeProl(ref Mc_Lien);
            }
        }

        /// <summary>
        /// Création des dp dans le fichier de contrôle XML
        /// </summary>
        static void EcrireFichDP(XmlTextWriter dCtrl, string LigneSom, int i, Borland.Vcl.Classes.TStringList ListeTotalEnvoi)
        {
            // i indexes ListeTotalEnvoi, not the request list: the caller passes the index of the
            // matching entry. LigneSom gives NO_ATTES from characters 0–6, NBR_TOT_DP from 8–12
            // and the type letter from 22.
            dCtrl.WriteStartElement("FICH_DP");
            dCtrl.WriteAttributeString("NO_ATTES", LigneSom.Substring(0, 7));
            dCtrl.WriteAttributeString("NBR_TOT_DP", LigneSom.Substring(8, 5));
            // Characters 12–20 of the entry are the nine digits FormaterSomme produced. A total
            // longer than nine digits does not fit this slice.
            dCtrl.WriteAttributeString("TOT_ENVOI", ListeTotalEnvoi.get_Strings(i).Substring(12, 9));
            dCtrl.WriteAttributeString("REMU", LigneSom.Substring(22, 1));
            // Rebuilt from the request line the same way CreerXml built the output name, so it
            // matches the entry that selected this line.
            dCtrl.WriteAttributeString("NOM_FICH", LigneSom.Substring(22, 1) + LigneSom.Substring(0, 7) + ".xml");
            dCtrl.WriteAttributeString("DEVPR", tipi_global.Unit.ParmNoIntervenant);
            dCtrl.WriteAttributeString("LOGCL", "CyberRalnevo");
            dCtrl.WriteAttributeString("VERSI", tipi_global.Unit.Avoir_Version());
            dCtrl.WriteEndElement();
        }

        /// <summary>
        /// Création du fichier de contrôle pour les envois
        /// </summary>
        public static void CreerFichCtrl(ref string PremierAttes, Borland.Vcl.Classes.TStringList ListeContenuReq, ref Borland.Vcl.Classes.TStringList ListeTotalEnvoi)
        {
            int i, j;      // Integer
            // The control file always has the same name in cDirRalnevo, so each run replaces the
            // previous one.
            XmlTextWriter dCtrl = new XmlTextWriter(tipi_global.Unit.cDirRalnevo + "FICH_CTRL.xml", System.Text.Encoding.UTF8);
            dCtrl.Formatting = Formatting.Indented;
            dCtrl.WriteStartDocument();
            dCtrl.WriteStartElement("ns0", "FICH_CTRL", "http://tempuri.org/FICH_CTRL.xsd");
            String LigneSom = null;
            // The first request line gives the caller its first 7 characters, so the list must not
            // be empty.
            PremierAttes = ListeContenuReq.get_Strings(0x0).Substring(0x0, 0x7);
            // Each request line is compared with every ListeTotalEnvoi entry. Two entries with the
            // same name would write that line twice, and a line with no entry is left out.
            for (i = 0x0; i <= ListeContenuReq.Count - 1; i++)
            {
                LigneSom = ListeContenuReq.get_Strings(i);
                // A line is written only when its type letter (char 22) plus its first 7 chars
                // plus ".xml" match an entry of ListeTotalEnvoi, which has none for a batch that
                // failed its conversion.
                for (j = 0x0; j <= ListeTotalEnvoi.Count - 1; j++)
                    if (String.Equals(LigneSom.Substring(0x16, 0x1) + LigneSom.Substring(0x0, 0x7) + ".xml", ListeTotalEnvoi.get_Strings(j).Substring(0x0, 0xc)) == true)
                        EcrireFichDP(dCtrl, LigneSom, j, ListeTotalEnvoi);
            }
            // The root is ended explicitly here, unlike in CreerXml, and the file is closed before
            // ChargerLesFichTransmis reads it.
            dCtrl.WriteEndElement();
            dCtrl.WriteEndDocument();
            dCtrl.Flush();
            dCtrl.Close();
            // After the loop LigneSom holds the last request line, and only its type letter
            // decides the label: "S" gives "XML Sal", and any other letter gives "XML Vac".
            if (String.Equals(LigneSom.Substring(0x16, 0x1), "S") == true)
                tipi_global.Unit.ChargerLesFichTransmis(tipi_global.Unit.cDirRalnevo + "FICH_CTRL.xml", "XML Sal");
            else
                tipi_global.Unit.ChargerLesFichTransmis(tipi_global.Unit.cDirRalnevo + "FICH_CTRL.xml", "XML Vac");
        }

        /// <summary>
        /// Écriture dans le fichier une balise avec valeur autant que le champ ne soit pas vide.
        /// </summary>
        public static void EcrireAttribut(XmlTextWriter docXML, string LigneRam, string NomChamp, int Position, int Longueur, bool Facultatif)
        {
            // Reads a fixed-width slice of the record and writes it trimmed. Every call in this
            // file passes Facultatif as true, so fields that are blank after trimming are left
            // out.
            string STemp = LigneRam.Substring(Position, Longueur);
            if (Facultatif == true)
            {
                if (String.IsNullOrEmpty(Borland.Vcl.SysUtils.Unit.Trim(STemp)) == false)
                    docXML.WriteAttributeString(NomChamp, Borland.Vcl.SysUtils.Unit.Trim(STemp));
            }
            else
                docXML.WriteAttributeString(NomChamp, Borland.Vcl.SysUtils.Unit.Trim(STemp));
        }

        /// <summary>
        /// Écriture dans le fichier une balise avec valeur autant que le champ ne soit pas vide ou seulement des zéros
        /// </summary>
        public static void EcrireAttrZero(XmlTextWriter docXML, string LigneRam, string NomChamp, int Position, int Longueur, bool Facultatif)
        {
            // Like EcrireAttribut, but it also leaves out a field made only of zeros. The
            // untrimmed slice is compared with that many zeros: "0000" is skipped and "0010" is
            // written as "0010", while " 000" does not match and is written as "000".
            string STemp = LigneRam.Substring(Position, Longueur);
            if (Facultatif == true)
            {
                if (String.IsNullOrEmpty(Borland.Vcl.SysUtils.Unit.Trim(STemp)) == false)
                    if (String.Equals(STemp, "000000000000000".Substring(0x0, Math.Min(STemp.Length, 15))) == false)
                        docXML.WriteAttributeString(NomChamp, Borland.Vcl.SysUtils.Unit.Trim(STemp));
            }
            else
                docXML.WriteAttributeString(NomChamp, Borland.Vcl.SysUtils.Unit.Trim(STemp));
        }

        /// <summary>
        /// Transformation d'une chaine en int
        /// </summary>
        public static int GetValeurInt(string ValeurStr)
        {
            // Returns 0 for blank, all-zero or unparsable text, so totals never fail on a bad
            // field. Convert.ToInt32 accepts surrounding spaces and a sign: " 35" gives 35, while
            // "3 5" throws and gives 0.
            int Result = 0x0;           // Integer
            if (String.IsNullOrEmpty(Borland.Vcl.SysUtils.Unit.Trim(ValeurStr)) == false)
                if (String.Equals(ValeurStr, "000000000000000".Substring(0x0, Math.Min(ValeurStr.Length, 15))) == false)
                {
                    try
                    {
                        Result = Convert.ToInt32(ValeurStr);
                    }
                    catch (Exception)
                    {
                        Result = 0x0;
                    }
                }
            return Result;
        }

        public static void tipi_xml2()
        {
        }

        /// <summary>
        /// Pairs the record text with its writer for the DP-level helpers. Passing it by ref avoids
        /// copying the struct at each call.
        /// </summary>
        private struct LienDP
        {
            public string LigneDP;
            public XmlTextWriter docXML;
        }

        /// <summary>
        /// Same pairing as LienDP, used by the day-level helpers that CreerQuantieme calls.
        /// </summary>
        private struct LienQuantieme
        {
            public string LigneDP;
            public XmlTextWriter docXML;
        }
    }
}
