/*
 * Contract that turns a locally stored license record into a Models license.
 */
using QuadeTra.LiveStats.Licensing.Models;

namespace QuadeTra.LiveStats.Licensing.Services;

public interface ILicenseDataProvider
{
    Models.License? Get(LocalStorage.License.License license);
}
