// Starts the app as the engine would: loads Title, then runs the commands read from standard
// input. Arguments: [CAMERA_PICTURE.jpg] [DATA_FOLDER].
using System;
using UnityEngine;

if (args.Length > 0 && args[0] != "") WebCamTexture.devicePicture = args[0];
if (args.Length > 1) Application.persistentDataPath = args[1];
Host.Load("Title");
string line;
while ((line = Console.ReadLine()) != null) Host.Run(line);
