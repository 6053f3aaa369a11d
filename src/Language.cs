/*
 * Holds every user-facing string of the program in two parallel arrays, one French and one
 * English, where a message is identified only by its position. InitializeLanguages builds both
 * arrays and must run before either property is read, because both stay null until then. Callers
 * pick an entry by number, as the About window does with entries 0, 134, 135 and 136 through its
 * main window's current language table. The trailing comment on each entry records that number.
 * Besides labels, the entries include confirmation prompts, status and error messages, and
 * file-dialog filter strings.
 */
using System;

namespace EasyCreateCard4
{
    /// <summary>
    /// The class has no constructor logic, so an instance is usable only after InitializeLanguages
    /// has been called. Positions act as a contract: inserting or removing an entry anywhere but
    /// the end shifts every later index, and existing callers would then show the wrong text.
    /// Appending a new entry to the end of both arrays keeps all old indices valid.
    /// </summary>
    public class Language
    {
        /// <summary>
        /// French table, which only InitializeLanguages can assign. Multi-line labels put
        /// Environment.NewLine inside the string. Leading spaces in entries such as 59, 100 and 119
        /// are part of the text and shift those lines within their label.
        /// </summary>
        public string[] FrenchTextes { get; private set; }

        /// <summary>
        /// English table, matched to the French one index by index. Line breaks do not always
        /// match: entry 22 wraps onto two lines in French but is a single line in English, so a
        /// label sized for one language may show the other on a different number of lines.
        /// </summary>
        public string[] EnglishTextes { get; private set; }

        /// <summary>
        /// Builds both tables from literals on each call and replaces any earlier arrays with new
        /// ones. Environment.NewLine is read at run time, so multi-line entries hold the platform's
        /// line separator (carriage return plus line feed on Windows) rather than a fixed
        /// character.
        /// </summary>
        public void InitializeLanguages()
        {
            // Each French entry needs an English counterpart at the same index. Filter entries
            // 153, 220, 349, 354 and 355 follow the file-dialog format, which alternates a
            // description and a pattern separated by '|'. Their descriptions may be translated,
            // but each one must stay paired with its pattern. Entries 85 to 87 repeat the texts of
            // 6 to 8 under separate indices, so either copy can change without affecting the
            // other.
            FrenchTextes = new string[]
			{
			    "Développé par Alex Martin", //0
			    "Version gratuite", //1
				"Nouveau", //2
				"Ouvrir", //3
				"Ouvrir une carte de visite", //4
				"Importer une image", //5
				"Enregistrer", //6
				"Enregistrer la carte de visite", //7
				"Enregistrer la carte de visite sous", //8
				"Exporter la carte de visite", //9
				"Aperçu avant impression", //10
				"Imprimer", //11
				"Quitter", //12
				"Souhaitez vous quitter Easy Create Card ? Tout travail non sauvegardé sera perdu.", //13
				"Éléments", //14
				"Ajouter", //15
				"Texte", //16
				"Propriétés du texte :", //17
				"Propriétés générales", //18
				"Texte :", //19
				"Police :", //20
				"Taille du texte :", //21
				"Couleur du " + Environment.NewLine + "texte :", //22
				"Modifier la " + Environment.NewLine + "   couleur", //23
				"Opacité du texte :", //24
				"Rotation du texte :", //25
				"Heure :", //26
				"Propriétés", //27
				"Ombre du texte", //28
				"Activer l'ombre du texte", //29
				"Ombre", //30
				"Couleur de " + Environment.NewLine + "l'ombre :", //31
				"Direction de l'ombre :", //32
				"Profondeur de l'ombre :", //33
				"Opacité de l'ombre :", //34
				"Floutage de l'ombre :", //35
				"Inclinaison du texte", //36
				"Inclinaison sur axe", //37
				"Inclinaison horizontale :", //38
				"Inclinaison verticale :", //39
				"Image", //40
				"Gestionnaire d'effets visuels Easy Create Card", //41
				"Flou", //42
				"Niveaux de gris", //43
				"Crayon", //44
				"Relief", //45
				"Relief gris", //46
				"Inversion des" + Environment.NewLine + "couleurs", //47
				"Flou radial", //48
				"Reflet d'eau", //49
				"Bruit", //50
				"Encre de Chine", //51
				"Propriétés de l'image :", //52
				"Effets visuels", //53
				"Activer les effets visuels", //54
				"Effets", //55
				"Effet actuel :", //56
				"Aucun", //57
				"Supprimer l'effet", //58
				"    Ouvrir le " + Environment.NewLine + "  gestionnaire" + Environment.NewLine + "     d'effets", //59
				"Annuler", //60
				"Valider", //61
				"Inversion des couleurs", //62
				"Rotation de l'image :", //63
				"Date :", //64
				"Déplacez un élément en maintenant le bouton gauche de la souris", //65
				"Aucune action", //66
				"Éléments :", //67
				"Plans", //68
				"Mettre au premier-plan", //69
				"Toujours au premier plan", //70
				"Mettre en arrière-plan", //71
				"Toujours en arrière-plan", //72
				"Avancer l'élément", //73
				"Reculer l'élément", //74
				"Opacité de l'image :", //75
                "Bordure de l'image", //76
                "Afficher la bordure", //77
                "Bordure", //78
                "Couleur de la" + Environment.NewLine + "bordure :", //79
                "Épaisseur de la bordure :", //80
                "Opacité de la bordure :", //81
                "Tirets :", //82
                "Longueur :", //83
                "Espacement :", //84
                "Enregistrer", //85
                "Enregistrer la carte de visite", //86
                "Enregistrer la carte de visite sous", //87
                "Exporter la carte de visite en image", //88
                "Prévisualisation", //89
                "Imprimer", //90
                "Quitter", //91
                "Dessin", //92
                "Formes communes", //93
                "Rectangle", //94
                "Supprimer l'élément", //95
                "Propriétés de la forme :", //96
                "Couleur de" + Environment.NewLine + "la forme :", //97
                "Couleur monochrome", //98
                "Dégradé", //99
                " Ouvrir l'éditeur " + Environment.NewLine + "    de dégradé", //100
                "Dégradé linéaire", //101
                "Dégradé radial", //102
                "Activer", //103
                "Éditeur de dégradé radial Easy Create Card", //104
                "Maintenez le bouton gauche de la souris" + Environment.NewLine + "pour déplacer le centre radial du dégradé" + Environment.NewLine + "et maintenez le bouton droit de la souris" + Environment.NewLine + "pour définir la direction du dégradé.", //105
                "Couleur du centre radial", //106
                "Couleur :", //107
                "Opacité de la couleur :", //108
                "Couleur du second dégradé", //109
                "Taille du dégradé :", //110
                "Couleur de fond", //111
                "Ellipse", //112
                "Éditeur de dégradé linéaire Easy Create Card", //113
                "Ombre de la forme", //114
                "Ombre", //115
                "Activer l'ombre de la forme", //116
                "Ouvrir l'éditeur de polygones", //117
                "Éditeur de polygones Easy Create Card", //118
                "   Importer dans " + Environment.NewLine + " Easy Create Card", //119
                "  Version d'essai" + Environment.NewLine + Environment.NewLine + "Easy Create Card", //120
                "Prévisualisation de la carte de visite", //121
                " Ajouter" + Environment.NewLine + "un point", //122
                "Insérer à :", //123
                "Avant", //124
                "Après", //125
                "Position du point", //126
                "Bloquer la position du point", //127
                "Position horizontale :", //128
                "Position verticale :", //129
                "Flèche", //130
                "Puce", //131
                "Carte", //132
                "À propos", //133
				"À propos d'Easy Create Card", //134
				"Toute reproduction, partielle ou totale, est interdite.", //135
				"Version actuelle :", //136
				"Image de fond :", //137
				"Fond", //138
				"Propriétés du fond", //139
				"Image de fond", //140
				"Couleur " + Environment.NewLine + "de fond :", //141
				"Modèles :", //142
				"Standard", //143
				"Professionnel", //144
				"Fantaisie", //145
				"Aperçu :", //146
				"Précédent", //147
				"Suivant", //148
				"Parcourir", //149
				"Supprimer", //150
				"Le dossier suivant est introuvable !", //151
				"Valider l'image de fond", //152
				"Images PNG|*.png|Images Bitmap|*.bmp|Images GIF|*.gif|Images JPG|*.jpg|Images TIF|*.tiff|Images WMF|*.wmf", //153
				"Impossible d'ouvrir l'image !", //154
				"Disposition de" + Environment.NewLine + "l'arrière-plan :", //155
				"Remplissage", //156
				"Centré", //157
				"Copier l'élément", //158
				"Chevron", //159
				"Langue :", //160
				"Français", //161
				"Anglais", //162
				"Options", //163
				"Paramètres", //164
				"Maintenez le bouton gauche de la souris" + Environment.NewLine + "pour définir la position du point de" + Environment.NewLine + "départ du dégradé et maintenez le" + Environment.NewLine + "bouton droit de la souris pour définir la" + Environment.NewLine + "position du point final du dégradé.", //165
				"Couleur du point de départ", //166
				"Couleur du point final", //167
				"Zoom :", //168
				"Modifier la taille de la carte", //169
				"Taille de la carte :", //170
				"Taille de la carte", //171
				"Format Postal : 80 x 126 mm", //172
				"Format Courant : 85 x 56 mm", //173
				"Format Carte Bancaire : 86 x 56 mm", //174
				"Format Nord-Américain : 89 x 51 mm", //175
				"Format 90 x 50 mm", //176
				"Format 85 x 55 mm", //177
				"Personnaliser ...", //178
				"Personnaliser", //179
				"Largeur :", //180
				"Hauteur :", //181
				"millimètres", //182
				"Résolution", //183
				"Automatique", //184
				"Personnalisé", //185
				"Appliquer", //186
				"Suppression", //187
				"Supprimer les textes", //188
				"Supprimer les images", //189
				"Supprimer les formes", //190
				"Réinitialiser la carte", //191
				"Êtes-vous sûr de vouloir supprimer tous les textes de la carte ?", //192
				"Êtes-vous sûr de vouloir supprimer toutes les images de la carte ?", //193
				"Êtes-vous sûr de vouloir supprimer toutes les formes de la carte ?", //194
				"Êtes-vous sûr de vouloir réinitialiser la carte de visite ?", //195
				"Une erreur est survenue durant l'enregistrement de la carte de visite :", //196
				"Une erreur est survenue durant le chargement de la carte de visite :", //197
				"Annuler", //198
				"Rétablir", //199
				"Activer Easy Create Card", //200
				"Activer", //201
				"Validation", //202
				"État de la validation :", //203
				"État indéfini", //204
				"Opacité de la forme :", //205
				"Rotation de la forme :", //206
				"Transformations", //207
				"Symétrie horizontale", //208
				"Symétrie verticale", //209
				"Position", //210
				"Centrer horizontalement", //211
				"Centrer verticalement", //212
				"Position paramétré", //213
				"Groupes", //214
				"Créer un groupe", //215
				"Dissocier le groupe", //216
				"Formes complexes", //217
				"Étiquette", //218
				"Arc de cercle", //219
				"Fichiers Easy Create Card|*.ecard", //220
				"Activer l'italique de la police", //221
				"Épaisseur de la police :", //222
				"Très fin", //223
				"Fin", //224
				"Normal", //225
				"Gras", //226
				"Très gras", //227
				"Éditeur de formes complexes", //228
				"Ouvrir l'éditeur de formes complexes", //229
				"Paramètres", //230
				"Veuillez inscrire la nouvelle position horizontale du curseur de dessin :", //231
				"Veuillez inscrire la nouvelle position verticale du curseur de dessin :", //232
				"Le paramètre n'est pas un nombre !", //233
				"Veuillez inscrire la position horizontale de la ligne :", //234
				"Veuillez inscrire la position verticale de la ligne :", //235
				"Veuillez inscrire la position de la ligne horizontale :", //236
				"Veuillez inscrire la position de la ligne verticale :", //237
				"Prévisualisation de la forme", //238
				"Syntaxe", //239
				"Activer l'étirement", //240
				"Veuillez inscrire la taille horizontale de l'arc d'ellipse :", //241
				"Veuillez inscrire la taille verticale de l'arc d'ellipse :", //242
				"Veuillez inscrire la direction de l'arc d'ellipse (1 ou 0) :", //243
				"Veuillez inscrire la position horizontale de l'arc d'ellipse :", //244
				"Veuillez inscrire la position verticale de l'arc d'ellipse :", //245
				"Veuillez inscrire la position horizontale de la première coordonnée :", //246
				"Veuillez inscrire la position verticale de la première coordonnée :", //247
				"Veuillez inscrire la position horizontale de la seconde coordonnée :", //248
				"Veuillez inscrire la position verticale de la coordonnée coordonnée :", //249
				"Veuillez inscrire la position horizontale de la troisième coordonnée :", //250
				"Veuillez inscrire la position verticale de la troisième coordonnée :", //251
				"Convertir le texte en forme", //252
				"Impossible de créer la forme, une erreur est présente dans la syntaxe de la forme !", //253
				"Tiret", //254
				"Aide", //255
				"http://www.vendor.example/fr/buy.php", //256
				"http://www.vendor.example/fr/help.php", //257
				"Vérification de la connexion à Internet.", //258
				"Vérification du numéro de licence.", //259
				"Le numéro de licence n'est pas valide !", //260
				"Erreur : ", //261
				"Finalisation de l'activation.", //262
				"Vous n'êtes pas connecté à Internet ! L'activation nécessite une connexion à Internet.", //263
				"Activation terminée.", //264
				"L'activation s'est correctement effectuée. Merci pour votre activation.", //265
				"Site Internet", //266
				"Centre de support", //267
				"Donnez votre avis", //268
				"http://www.vendor.example/fr/avis.php", //269
				"http://www.vendor.example/fr/support.php", //270
				"Composants", //271
				"Outils", //272
				"Ajouter dans un groupe", //273
				"Retirer du groupe", //274
				"Export", //275
				"Exporter en document Word", //276
				"Exporter en PDF", //277
				"Interaction", //278
				"Liste", //279
				"Activer la grille", //280
				"Textes", //281
				"Copyright", //282
				"Alignement", //283
				"Aligner horizontalement", //284
				"Aligner verticalement", //285
				"Adresse mail", //286
				"Téléphone", //287
				"Caractères spéciaux", //288
				"Outils Easy Create Card", //289
				"Outils système", //290
				"Convertisseur", //291
				"Calculatrice", //292
				"Options générales", //293
				"Une erreur est survenue durant le chargement du fichier de configuration !", //294
				"Le fichier de configuration est introuvable !", //295
				"Une erreur est survenue durant la sauvegarde du fichier de configuration !", //296
				"Version complète", //297
				"Version professionelle", //298
				"Positionnement paramétré", //299
				"Position horizontale :", //300
				"Position verticale :", //301
				"en", //302
				"millimètre", //303
				"centimètre", //304
				"pouce", //305
				"pixel", //306
				"Taille", //307
				"Taille personnalisée", //308
				"Largeur :", //309
				"Hauteur :", //310
				"Réalisé avec Easy Create Card 4.0 (Version gratuite)", //311
				" (version complète uniquement)", //312
				"Valeur de la grille :", //313
				"Impression", //314
				"Configuration", //315
				"Configurer l'imprimante", //316
				"Type de feuilles", //317
				"Impression recto-verso", //318
				" (version professionelle uniquement)", //319
				"Arrière-plan", //320
				"Afficher le recto", //321
				"Afficher le verso", //322
				"Inclinaison horizontale", //323
				"Inclinaison verticale", //324
				"Taille des feuilles", //325
				"Marges entre les cartes", //326
				"Marge horizontale :", //327
				"Marge verticale :", //328
				"Marges de la feuille", //329
				"Gauche :", //330
				"Haut :", //331
				"Répétition des cartes", //332
				"Répétition horizontale :", //333
				"Répétition verticale :", //334
				"Vous utilisez actuellement la version d'essai de Easy Create Card." + Environment.NewLine + Environment.NewLine + "Bien que celle-ci soit utilisable autant de fois que vous le souhaitez, vous ne pouvez pas enregistrer, charger ou imprimer à l'infini des cartes de visite. De plus, vous n'aurez pas accès à toutes les fonctionnalités du logiciel. Afin de régler ce problème, il est conseillé d'activer Easy Create Card le plus rapidement possible." + Environment.NewLine + Environment.NewLine + "L'activation est rapide, vous devez seulement disposer d'une connexion à Internet et d'un numéro de licence valide.", //335
				"Mosaïque", //336
				"Redimensionner en taille physique", //337
				"Uniforme", //338
				"Type :", //339
				"Sur deux axes", //340
				"Axe horizontal inversé", //341
				"Axe vertical inversé", //342
				"Deux axes inversés", //343
				"Décalage horizontal :", //344
				"Décalage vertical :", //345
				"Rotation de l'arrière-plan :", //346
				"Conserver les dimensions physiques", //347
				"Bordure de la forme", //348
				"Fichiers Easy Create Card (*.ecc)|*.ecc", //349
				"Une erreur est survenue durant l'exportation de la carte de visite :", //350
				"Nouveau.ecc", //351
				"Certains modèles proviennent du site Freepixel.com.", //352
				"Clipart", //353
				"Images PNG (*.png)|*.png|Images GIF (*.gif)|*.gif", //354
				"Documents PDF (*.pdf)|*.pdf", //355
				"Une nouvelle version Easy Create Card est disponible. Les mises à jours apportent de nombreuses fonctionnalités supplémentaires ainsi qu'une correction de plusieurs bugs. Souhaitez vous la télécharger maintenant ?", //356
				"Télécharger maintenant", //357
				"Plus tard", //358
				"Mise à jour", //359
				"Version : ", //360
				"Date de publication : ", //361
				"Description :", //362
				"Mise à jour Easy Create Card", //363
				"Téléchargement de Easy Create Card", //364
				" téléchargés sur ", //365
				" seconde(s) restante(s).", //366
				"Vitesse de téléchargement :", //367
				"Le téléchargement de la mise à jour s'est correctement effectué. Souhaitez vous lancer l'installation de la mise à jour ?", //368
				"Annulation du téléchargement de la mise à jour.", //369
				"Votre version Easy Create Card est à jour !", //370
				"Vérifier les mises à jour", //371
				"Loupe", //372
				"Désinstaller Easy Create Card", //373
				"Êtes-vous sûr de vouloir désinstaller Easy Create Card ?", //374
				"Impossible de trouver le fichier de désinstallation !", //375
				"Cette fonctionnalité n'est pas disponible dans la version gratuite d'Easy Create Card !", //376
				"Vous ne pouvez pas ouvrir de cartes de visite dans la version gratuite d'Easy Create Card !", //377
				"Vous ne pouvez pas exporter de cartes de visite dans la version gratuite d'Easy Create Card !", //378
				"Position du point", //379
				"Supprimer le point", //380
                "Quels sont les avantages de la version complète ?", //381
                "Pour obtenir la version complète du logiciel, vous devez activer Easy Create Card en achetant un numéro de licence. Si vous en possédez déjà un, inscrivez-le dans la zone de texte ci-dessous.", //382
                "Acheter un numéro de licence", //383
                "Valider la licence", //384
                "http://www.vendor.example/fr/compar.php", //385
                "Un problème durant l'activation ?", //386
                "Couleur d'arrière-plan", //387
                "Activer les dégradés d'arrière-plan", //388
                "Bordure de l'arrière-plan", //389
                "Obtenir plus de modèles", //390
                "Obtenir plus de cliparts", //391
                "Pour effectuer cette opération, vous devez lancer le programme en mode Administrateur.", //392
                "http://www.vendor.example/files/templates/setup_templates_fr_ecc.exe", //393
                "http://www.vendor.example/files/cliparts/setup_cliparts_ecc.exe", //394
                "Souligné", //395
                "Barré", //396
                "Ligne de base", //397
                "Ligne du dessus", //398
                "Convertir", //399
                "Utilisez le clic gauche pour déplacer un élément", //400
                "Utilisez le clic droit pour redimensionner un élément", //401
                "Configurer la feuille" //402
			};

            // English entries keep the French order. Some entries are fragments that only read
            // correctly when joined with other text, such as 261, 360, 361, 365 and 366. Their
            // leading or trailing spaces are significant, and removing them would run words into
            // the joined values. Entry 243 asks for 1 or 0, and that wording is the only hint the
            // user gets for that input.
            EnglishTextes = new string[]
			{
			    "Developed by Alex Martin", //0
                "Shareware version", //1
				"New", //2
				"Open", //3
				"Open business card", //4
				"Import picture", //5
				"Save", //6
				"Save business card", //7
				"Save business card as", //8
				"Export business card", //9
				"Preview", //10
				"Print", //11
				"Exit", //12
				"Do you wish to quit Easy Create Card ? All unsaved data will be lost.", //13
				"Entities", //14
				"Add", //15
				"Text", //16
				"Text properties :", //17
				"Common properties", //18
				"Text :", //19
				"Font :", //20
				"Font size :", //21
				"Text color :", //22
				"Change color", //23
				"Text opacity :", //24
				"Text rotation :", //25
				"Hour :", //26
				"Properties", //27
				"Text shadow", //28
				"Enable text shadow", //29
				"Shadow", //30
				"Shadow color :", //31
				"Shadow direction :", //32
				"Shadow depth :", //33
				"Shadow opacity :", //34
				"Shadow blurring :", //35
				"Text tilt", //36
				"Tilt axis", //37
				"Horizontal tilt :", //38
				"Vertical tilt :", //39
				"Picture", //40
				"Easy Create Card visual effects manager", //41
				"Blur", //42
				"Grayscale", //43
				"Pencil", //44
				"Sharpen", //45
				"Emboss", //46
				"Invert", //47
				"Radial Blur", //48
				"Water", //49
				"Noise", //50
				"Indian Ink", //51
				"Picture properties :", //52
				"Visual effects :", //53
				"Enable visual effects", //54
				"Effects", //55
				"Current effect :", //56
				"None", //57
				"Clear effect", //58
				"Open effects " + Environment.NewLine + "    manager", //59
				"Cancel", //60
				"Confirm", //61
				"Invert", //62
				"Picture rotation :", //63
				"Date :", //64
				"Move an entity by holding left mouse button", //65
				"No action", //66
				"Entities :", //67
				"Plans", //68
				"Bring to front", //69
				"Always bring to front", //70
				"Send to background", //71
				"Always send to background", //72
				"Forward entity", //73
				"Back entity", //74
				"Picture opacity :", //75
                "Picture border", //76
                "Show border", //77
                "Border", //78
                "Border color :", //79
                "Border thickness :", //80
                "Border opacity :", //81
                "Dashes :", //82
                "Length :", //83
                "Spacing :", //84
                "Save", //85
                "Save business card", //86
                "Save business card as", //87
                "Export business card as picture", //88
                "Preview", //89
                "Print", //90
                "Exit", //91
                "Drawing", //92
                "Basic shapes", //93
                "Rectangle", //94
                "Delete element", //95
                "Shape properties :", //96
                "Shape color :", //97
                "Monochrome color", //98
                "Gradient", //99
                " Open gradient " + Environment.NewLine + "        editor", //100
                "Linear gradient", //101
                "Radial gradient", //102
                "Enable", //103
                "Easy Create Card radial gradient editor", //104
                "Hold left mouse button to move the" + Environment.NewLine + "radial gradient center, and hold right" + Environment.NewLine + "mouse button to define gradient" + Environment.NewLine + "direction.", //105
                "Radial center color", //106
                "Color :", //107
                "Color opacity :", //108
                "Second gradient color", //109
                "Gradient size :", //110
                "Background color", //111
                "Ellipse", //112
                "Easy Create Card linear gradient editor", //113
                "Shape shadow", //114
                "Shadow", //115
                "Enable shape shadow", //116
                "Open polygons editor", //117
                "Easy Create Card polygons editor", //118
                "     Import into  " + Environment.NewLine + " Easy Create Card", //119
                " Easy Create Card" + Environment.NewLine + Environment.NewLine + "Shareware version", //120
                "Business card preview", //121
                "Add point", //122
                "Insert at :", //123
                "Before", //124
                "After", //125
                "Point position", //126
                "Lock point position", //127
                "Horizontal position :", //128
                "Vertical position :", //129
                "Arrow", //130
                "Chip", //131
                "Card", //132
                "About", //133
				"About Easy Create Card", //134
				"Any reproduction of this software is prohibited.", //135
				"Current version :", //136
				"Background image :", //137
				"Background", //138
				"Background properties", //139
				"Background image", //140
				"Background " + Environment.NewLine + "color :", //141
				"Template :", //142
				"Standard", //143
				"Professional", //144
				"Fantasy", //145
				"Preview :", //146
				"Previous", //147
				"Next", //148
				"Browse", //149
				"Delete", //150
				"This folder is not available !", //151
				"Validate background image", //152
				"PNG Pictures|*.png|Bitmap Pictures|*.bmp|GIF Pictures|*.gif|JPG Pictures|*.jpg|TIF Pictures|*.tiff|WMF Pictures|*.wmf", //153
				"Unable to open the selected picture !", //154
				"Background" + Environment.NewLine + "position :", //155
				"Fill", //156
				"Centered", //157
				"Copy item", //158
				"Rafter", //159
				"Language :", //160
				"French", //161
				"English", //162
				"Options", //163
				"Settings", //164
				"Hold left mouse button to move the" + Environment.NewLine + "gradient start point, and hold right" + Environment.NewLine + "mouse button to move the gradient" + Environment.NewLine + "end point.", //165
				"Start point color", //166
				"End point color", //167
				"Zoom :", //168
				"Change the size of the card", //169
				"Size of the card :", //170
				"Size of the card", //171
				"80 x 126 mm dimensions", //172
				"85 x 56 mm dimensions", //173
				"86 x 56 mm dimensions", //174
				"89 x 51 mm dimensions", //175
				"90 x 50 mm dimensions", //176
				"85 x 55 mm dimensions", //177
				"Personalize ...", //178
				"Personalize", //179
				"Width :", //180
				"Height :", //181
				"millimeters", //182
				"Resolution", //183
				"Automatic", //184
				"Personalized", //185
				"Apply", //186
				"Removal", //187
				"Remove texts", //188
				"Remove pictures", //189
				"Remove shapes", //190
				"Clear card", //191
				"Are you sure you want to delete all texts of the card ?", //192
				"Are you sure you want to delete all pictures of the card ?", //193
				"Are you sure you want to delete all shapes of the card ?", //194
				"Are you sure you want to clear the business card ?", //195
				"An error has occurred during saving the business card :", //196
				"An error has occurred during loading the business card :", //197
				"Undo", //198
				"Redo", //199
				"Activate Easy Create Card", //200
				"Activate", //201
				"Validating", //202
				"Validating state :", //203
				"Undefined state", //204
				"Shape opacity :", //205
				"Shape rotation :", //206
				"Transforms", //207
				"Horizontal symmetry", //208
				"Vertical symmetry", //209
				"Position", //210
				"Horizontal center", //211
				"Vertical center", //212
				"Custom position", //213
				"Groups", //214
				"Create group", //215
				"Dispatch group", //216
				"Complex shapes", //217
				"Label", //218
				"Arc", //219
				"Easy Create Card files|*.ecard", //220
				"Enable italic font", //221
				"Font thickness :", //222
				"Very thin", //223
				"Thin", //224
				"Medium", //225
				"Bold", //226
				"Very bold", //227
				"Complex shapes editor", //228
				"Open the complex shapes editor", //229
				"Parameters", //230
				"Please enter the new horizontal position of the drawing cursor :", //231
				"Please enter the new vertical position of the drawing cursor :", //232
				"The parameter is not a number !", //233
				"Please enter the horizontal position of the line :", //234
				"Please enter the vertical position of the line :", //235
				"Please enter the position of the horizontal line :", //236
				"Please enter the position of the vertical line :", //237
				"Shape preview", //238
				"Syntax", //239
				"Enable stretching", //240
				"Please enter the horizontal size of the elliptical arc :", //241
				"Please enter the vertical size of the elliptical arc :", //242
				"Please enter the direction of the elliptical arc (1 or 0) :", //243
				"Please enter the horizontal position of the elliptical arc :", //244
				"Please enter the vertical position of the elliptical arc :", //245
				"Please enter the horizontal position of the first coordinate :", //246
				"Please enter the vertical position of the first coordinate :", //247
				"Please enter the horizontal position of the second coordinate :", //248
				"Please enter the vertical position of the second coordinate :", //249
				"Please enter the horizontal position of the third coordinate :", //250
				"Please enter the vertical position of the third coordinate :", //251
				"Convert text to shape", //252
				"Unable to create the shape, an error was detected in the shape syntax !", //253
				"Dash", //254
				"Help", //255
				"http://www.vendor.example/en/buy.php", //256
				"http://www.vendor.example/en/help.php", //257
				"Checking Internet connection.", //258
				"Checking the license number.", //259
				"The licence number is not correct !", //260
				"Error : ", //261
				"Finalization of the activation.", //262
				"You are not connected to Internet ! The activation requires a connection to Internet.", //263
				"Activation is complete", //264
				"The activation was successful. Thank you for your activation.", //265
				"Internet website", //266
				"Help center", //267
				"Give your opinions", //268
				"http://www.vendor.example/en/avis.php", //269
				"http://www.vendor.example/en/support.php", //270
				"Components", //271
				"Tools", //272
				"Add into a group", //273
				"Remove from group", //274
				"Export", //275
				"Exporter as Word document", //276
				"Exporter as PDF", //277
				"Interaction", //278
				"List", //279
				"Enable grid", //280
				"Texts", //281
				"Copyright", //282
				"Alignment", //283
				"Align horizontally", //284
				"Align vertically", //285
				"Mail address", //286
				"Phone", //287
				"Specials characters", //288
				"Easy Create Card tools", //289
				"System tools", //290
				"Converter", //291
				"Calculator", //292
				"General options", //293
				"An error has occured during the loading of the configuration file !", //294
				"The configuration file were not found !", //295
				"An error has occured during the saving of the configuration file !", //296
				"Full version", //297
				"Professionnal version", //298
				"Custom positioning", //299
				"Horizontal position :", //300
				"Vertical position :", //301
				"in", //302
				"millimeter", //303
				"centimeter", //304
				"inch", //305
				"pixel", //306
				"Size", //307
				"Custom size", //308
				"Width :", //309
				"Height :", //310
				"Created with Easy Create Card 4.0 (Free version)", //311
				" (full version only)", //312
				"Grid value :", //313
				"Printing", //314
				"Configuration", //315
				"Configure the printerr", //316
				"Sheets types", //317
				"Two-sided printing", //318
				" (professionnal version only)", //319
				"Background", //320
				"View front", //321
				"Show back", //322
				"Horizontal tilt", //323
				"Vertical tilt", //324
				"Size of sheets", //325
				"Margin between cards", //326
				"Horizontal margin :", //327
				"Vertical margin :", //328
				"Margin of the sheet", //329
				"Left :", //330
				"Top :", //331
				"Repeating cards", //332
				"Horizontal repeating :", //333
				"Vertical repeating :", //334
				"You are currently using the free version of Easy Create Card." + Environment.NewLine + Environment.NewLine + "Although it is usable as many time as you want, you can not save, load or print business cards infinitly. Moreover, you will not have access to all the features of the software. In order to solve this problem, it is advisable to activate Easy Create Card as quickly as possible." + Environment.NewLine + Environment.NewLine + "The activation is fast, you only need to have a connection to Internet and a valid license number.", //335
				"Tile", //336
				"Resize to physical dimensions", //337
				"Uniform", //338
				"Type :", //339
				"On two axis", //340
				"Horizontal axis reversed", //341
				"Vertical axis reversed", //342
				"Both axis reversed", //343
				"Horizontal shift :", //344
				"Vertical shift :", //345
				"Background rotation :", //346
				"Conserve physical dimensions", //347
				"Shape border", //348
				"Easy Create Card files (*.ecc)|*.ecc", //349
				"An error has occured during the export of the business card :", //350
				"New.ecc", //351
				"Some models come from the Freepixel.com website.", //352
				"Clipart", //353
				"PNG files (*.png)|*.png|GIF files (*.gif)|*.gif", //354
				"PDF files (*.pdf)|*.pdf", //355
				"A new Easy Create Card version is available. The updates bring many features and a correction of several bugs. Do you wish to download it now ?", //356
				"Download now", //357
				"Later", //358
				"Update", //359
				"Version : ", //360
				"Release date : ", //361
				"Description :", //362
				"Easy Create Card update", //363
				"Downloading of Easy Create Card", //364
				" downloaded on ", //365
				" second(s) left.", //366
				"Downloading speed :", //367
				"Downloading the update has been succesfully completed. Do you wish to launch the installation of the updates ?", //368
				"Cancelling the downloading of updates.", //369
				"Your Easy Create Card version is up to date !", //370
				"Check updates", //371
				"Magnifying glasses", //372
				"Uninstall Easy Create Card", //373
				"Do you wish uninstall Easy Create Card ?", //374
				"Unable to find the uninstall file !", //375
				"This feature is not available in the free version of Easy Create Card.", //376
				"You can not open business cards in the free version of Easy Create Card.", //377
				"You can not export business cards in the free version of Easy Create Card.", //378
				"Position of the point", //379
				"Remove the point", //380
                "What are the benefits of the full version ?", //381
                "To obtain the full version of Easy Create Card, you must activate Easy Create Card buying a license number. If you already have one, enter it in the text area below.", //382
                "Buy a license number", //383
                "Valid the license", //384
                "http://www.vendor.example/en/compar.php", //385
                "A problem during the activation ?", //386
                "Background color", //387
                "Enable background gradients", //388
                "Background border", //389
                "Download more templates", //390
                "Download more cliparts", //391
                "To perform this operation, you must run the program in Administrater mode.", //392
                "http://www.vendor.example/files/templates/setup_templates_en_ecc.exe", //393
                "http://www.vendor.example/files/cliparts/setup_cliparts_ecc.exe", //394
                "Underline", //395
                "Strikethrough", //396
                "Baseline", //397
                "Overline", //398
                "Convert", //399
                "Use the left mouse button to drag an item", //400
                "Use the right mouse button to resize an item", //401
                "Configure the sheet" //402
			};
        }
    }
}
