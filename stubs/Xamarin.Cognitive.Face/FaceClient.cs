// Stand-in for the face service client (Xamarin.Cognitive.Face), which no registry here serves
// and whose service can't be reached from here. Only the members the app calls; no network call.
// An empty photo has no face; any other photo has one face, whose Id is a digest of the photo's
// bytes, so the same photo gives the same face. Two faces are identical when their Ids are equal.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Xamarin.Cognitive.Face.Model;

namespace Xamarin.Cognitive.Face.Model
{
    public class Face
    {
        public string Id { get; set; }
    }

    public class VerifyResult
    {
        public bool IsIdentical { get; set; }
    }
}

namespace Xamarin.Cognitive.Face
{
    public class FaceClient
    {
        static readonly FaceClient shared = new FaceClient();

        public static FaceClient Shared => shared;

        public string Endpoint { get; set; }

        public string SubscriptionKey { get; set; }

        public Task<List<Model.Face>> DetectFacesInPhoto(Stream photo, bool returnLandmarks = false)
        {
            var faces = new List<Model.Face>();
            var bytes = new MemoryStream();
            photo.CopyTo(bytes);
            if (bytes.Length > 0)
            {
                using (var md5 = MD5.Create())
                {
                    faces.Add(new Model.Face { Id = new Guid(md5.ComputeHash(bytes.ToArray())).ToString() });
                }
            }
            return Task.FromResult(faces);
        }

        public Task<VerifyResult> Verify(string faceId1, string faceId2)
        {
            return Task.FromResult(new VerifyResult { IsIdentical = faceId1 != null && faceId1 == faceId2 });
        }
    }
}
