/*
 * Stand-in for the FlickrNet library, whose web service can't be reached here. It holds only the
 * members that the program calls and serves a photo library on this machine: the folder named by
 * the environment variable FLICKR_PHOTOS, one subfolder per user name holding that user's photo
 * files. A user's id is the user name; SmallUrl is the photo file's file:// address.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FlickrNet
{
    public class Flickr
    {
        public Flickr(string apiKey)
        {
        }

        private static string userFolder(string userName)
        {
            string library = Environment.GetEnvironmentVariable("FLICKR_PHOTOS");
            if (String.IsNullOrEmpty(library) || !Directory.Exists(Path.Combine(library, userName)))
                throw new FlickrException(1, "User not found");
            return Path.Combine(library, userName);
        }

        public FoundUser PeopleFindByUsername(string userName)
        {
            userFolder(userName);
            return new FoundUser { UserId = userName };
        }

        public Photos PhotosSearch(PhotoSearchOptions options)
        {
            string[] files = Directory.GetFiles(userFolder(options.UserId));
            Array.Sort(files, StringComparer.Ordinal);
            int perPage = options.PerPage > 0 ? options.PerPage : 100;
            int page = Math.Max(options.Page, 1);
            Photos photos = new Photos();
            photos.PageNumber = page;
            photos.TotalPages = (files.Length + perPage - 1) / perPage;
            for (int i = (page - 1) * perPage; i < files.Length && i < page * perPage; i++)
                photos.PhotoCollection.Add(new Photo { SmallUrl = new Uri(files[i]).AbsoluteUri });
            return photos;
        }

        public Photos PeopleGetPublicPhotos(string userId)
        {
            return PhotosSearch(new PhotoSearchOptions { UserId = userId });
        }
    }

    public class FoundUser
    {
        public string UserId { get; set; }
    }

    public class PhotoSearchOptions
    {
        public string UserId { get; set; }
        public int PerPage { get; set; }
        public int Page { get; set; }
    }

    public class Photos
    {
        public PhotoCollection PhotoCollection = new PhotoCollection();
        public int TotalPages { get; set; }
        public int PageNumber { get; set; }
    }

    public class PhotoCollection : List<Photo>
    {
    }

    public class Photo
    {
        public string SmallUrl { get; set; }
    }

    public class FlickrException : Exception
    {
        public FlickrException(int code, string message) : base(message)
        {
            Code = code;
        }

        public int Code { get; private set; }
    }
}
